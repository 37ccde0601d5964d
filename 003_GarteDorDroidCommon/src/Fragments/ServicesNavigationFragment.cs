/*
 * Shows a horizontal strip of car-call services, one of them selected, and reports changes of
 * selection to the host. The fragment and its adapter share a single list. setServices clears and
 * refills it from the database, chooses the selected position and passes that position to
 * SetSelectedItem, which flips the flags and notifies the adapter. Binding then tints, scales and
 * underlines the selected icon, and plays a grow or shrink animation once when an item's Animate
 * flag is set. Taps go through the adapter's OnItemClick to the IServiceChangeListener, and the
 * more-options image sends a map action to IMapActions.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using GarteDor.Core.Model;
using GarteDor.Core.Business;
using Android.Content;
using GarteDor.Core.Interfaces;
using Android.Util;
using Android.Support.V4.Content;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V4.View;
using Android.Graphics;
using GarteDor.Droid.Common.Data;

namespace GarteDor.Droid.Common.Fragments
{
    public class ServicesNavigationFragment : Fragment
    {
        private RecyclerView recyclerView;
        NavigationAdapter adapter;
        /// <summary>
        /// Created in OnCreate and handed to the adapter in OnCreateView. The adapter keeps this
        /// same instance, so refilling it here changes what the adapter shows.
        /// </summary>
        private List<ServiceInfoPlus> Services;
        private IServiceChangeListener serviceChangeListener;
        private IMapActions mapActionsListener;
		/// <summary>
		/// Right-hand gap after each item, in pixels, applied through
		/// HorizontalSpaceItemDecoration.
		/// </summary>
		private const int HorizontalSpacing = 10;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Services = new List<ServiceInfoPlus>();           
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.fragment_services_navigation, container, false);
			recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
			recyclerView.AddItemDecoration(new HorizontalSpaceItemDecoration(HorizontalSpacing));
			recyclerView.HasFixedSize = true;
			// OnAttach has already run, so serviceChangeListener holds the current host here; the
			// adapter keeps its own reference to it.
			adapter = new NavigationAdapter(view.Context, Services, serviceChangeListener);
			recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));
			recyclerView.SetAdapter(adapter);
            var img_more_options = view.FindViewById(Resource.Id.img_more);
            // Does nothing when the host does not implement IMapActions.
            img_more_options.Click += (sender, e) =>
            {
                if (mapActionsListener != null)
                {
                    mapActionsListener.OnAction(EnumMapActionId.GoToServiceOptions);  
                }
            };

			return view;
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			if (context is IServiceChangeListener)
			{
				serviceChangeListener = (IServiceChangeListener)context;
			}

            if (context is IMapActions)
            {
                mapActionsListener = (IMapActions)context;
            }
		}

		public override void OnDetach()
		{
			base.OnDetach();
			serviceChangeListener = null;
            mapActionsListener = null;
		}

        public override void OnResume()
        {
            base.OnResume();
            // Brings the selected item back into view on every resume.
            recyclerView.SmoothScrollToPosition(adapter.selectedIndex);
        }

        /// <summary>
        /// Needs the view to exist, because setServices uses both the adapter and the RecyclerView.
        /// It returns the id that ended up selected. For example, -1 with services whose first id
        /// is 5 returns 5, and an empty list returns -1.
        /// </summary>
        public int LoadServicesFromDB(int p_selected_service_id)
		{
            var list = Operations.GetAllServicesOfTypeAsServiceInfo(EnumFormType.CarCall);
			var selected_id = p_selected_service_id;
			setServices(list, ref selected_id);

            return selected_id;
		}

		private void setServices(List<ServiceInfo> p_services, ref int p_selected_service_id)
		{
			ServiceInfoPlus si;
			bool found = false;
			int selected_service = -1;
			int selected_position = -1;
            //Guardar el nombre del servicio seleccionado
            string selected_service_name = adapter.GetSelectedServiceName();
          

			Services.Clear();
			if (p_services.Count > 0)
			{
				//si p_selected_service_id es menor a 0, quiere decir que no se ha seleccionado
				//ningun servicio, por ende se debe de seleccionar el primer servicio de la lista.
				//si no, solo se debe seleccionar el servicio que cumple con ese id
				selected_service = p_selected_service_id < 0 ? p_services[0].Id : p_selected_service_id;

				int count = 0;
				foreach (ServiceInfo s in p_services)
				{
					// Each wrapper receives the chosen id and sets IsSelected itself. If more than
					// one wrapper reports it, the last position is kept.
					si = new ServiceInfoPlus(s, selected_service);
					if (si.IsSelected)
					{
						found = true;
						selected_position = count;
					}
                    Services.Add(si);
                    count++;
				}

                //Si el servicio previamente seleccionado, no se encuentra en la 
                //lista de servicios de la empresa actual (por que cambio de empresa)
                //el primer servicio de la lista se selecciona y se alerta al usuario
                //de este cambio
                if (!found)
                {
                    selected_service = p_services[0].Id;
                    selected_position = 0;
                    // Passes the name saved before the clear, which is that of the previously
                    // selected service. The first item's own selected flag is set afterwards by
                    // SetSelectedItem.
                    serviceChangeListener.OnSelectedServiceNotFound(selected_service_name);	
                }
			}

			// Writes the final id back through ref so that LoadServicesFromDB can return it.
			p_selected_service_id = selected_service; 
			// With an empty list the position is -1 and nothing gets selected; selectedIndex is
			// also set to the new position here.
			adapter.SetSelectedItem(selected_position, true);
            recyclerView.SmoothScrollToPosition(adapter.selectedIndex);
		}

        private class NavigationAdapter : RecyclerView.Adapter
        {
			private RecyclerView recyclerView;
            private List<ServiceInfoPlus> items;
			private IServiceChangeListener serviceChangeListener;
            private NavigationSelectedItemAnimator animator;
            private readonly Android.Graphics.Color selectedTintColor; 
            private readonly Android.Graphics.Color tintColor;
            /// <summary>
            /// Position of the selected item in items, or -1. SetSelectedItem uses the old value to
            /// clear the previous item before storing the new one.
            /// </summary>
            public int selectedIndex = -1;
            
            /// <summary>
            /// Returns an empty string when nothing is selected, or when selectedIndex no longer
            /// fits the list and the catch absorbs the error.
            /// </summary>
            public string GetSelectedServiceName()
            {
                try
                {
                    if (selectedIndex == -1)
                    {
                        return "";
                    }
                    return items[selectedIndex].GetName(Java.Util.Locale.Default.Language);
                }
                catch
                {
                    return "";
                }
            }

            public NavigationAdapter(Context p_context, List<ServiceInfoPlus> p_service, IServiceChangeListener p_listener)
            {
                items = p_service;
                serviceChangeListener = p_listener;
                // Takes the first item already marked as selected. With an empty list,
                // selectedIndex stays -1.
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsSelected)
                    {
                        selectedIndex = i;
                        break;
                    }
                }

                // The tint colors are resolved once here, and the animator loads its animations
                // once as well.
                selectedTintColor = new Android.Graphics.Color(ContextCompat.GetColor(p_context, Resource.Color.serviceNavItemSelect));
                tintColor = new Android.Graphics.Color(ContextCompat.GetColor(p_context, Resource.Color.serviceNavItem));
                animator = new NavigationSelectedItemAnimator(p_context, this, Resource.Animation.grow_service_navigation_item, Resource.Animation.normal_service_navigation_item);
            }

            public override int ItemCount
            {
                get
                {
                    return items.Count;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var context = parent.Context;
                var row_view = LayoutInflater.From(context).Inflate(Resource.Layout.row_service_navigation, parent, false);
                return new ViewHolder(row_view, OnItemClick);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                ViewHolder view = holder as ViewHolder;
                var serv = items[position];
                int image_resource = MainModule.GetServiceIconForNavigationResourceId(serv.Icon);
                view.Image.SetImageResource(image_resource);

                // Animate is cleared during binding, so the grow or shrink plays once per change
                // of selection. Later rebinds, such as those caused by scrolling, only set the
                // final scale directly.
                if (serv.IsSelected)
                {
                    view.Image.SetColorFilter(selectedTintColor);
                    if (serv.Animate)
                    {
                        animator.Animate(view, true);
						serv.Animate = false;
                    }
                    else
                    {
                        animator.SetViewAsSelected(view);
                    }
                    view.Line.Visibility = ViewStates.Visible;
                }
                else
                {
					view.Image.SetColorFilter(tintColor);
					if (serv.Animate)
					{
						animator.Animate(view, false);
						serv.Animate = false;
					}
					else
					{
						animator.SetViewAsNotSelected(view);
					}
                    // Invisible rather than Gone keeps the underline's space, so unselected items
                    // keep the same layout as the selected one.
                    view.Line.Visibility = ViewStates.Invisible;                   
                }
            }

            /// <summary>
            /// Walking the list instead of indexing items[selectedIndex] means an old index of -1,
            /// or one past the end, clears nothing instead of throwing. Example: with selectedIndex
            /// 2 and position 0, item 2 is cleared with Animate set for its shrink, item 0 is
            /// marked with the given animate flag, and selectedIndex becomes 0.
            /// </summary>
            public void SetSelectedItem(int position, bool animate)
            { 
                int count = 0;
				foreach (ServiceInfoPlus si in items)
                {
                    if (count == selectedIndex)
                    {
                        si.IsSelected = false;
                        si.Animate = true;
                        break;
                    }
                    count++;
                }

                // -1 selects nothing.
                if (position >= 0)
                {
                    items[position].IsSelected = true;
                    items[position].Animate = animate;
                }
                NotifyDataSetChanged();

				// Updated last because the loop needs the old value. Notifying first does no harm,
				// since binding reads the items' flags and not selectedIndex.
				selectedIndex = position;
            }

			private void OnItemClick(int position)
			{
				// Tapping the selected item again does nothing, so the listener is not called
				// twice; nor does a tap while a refresh is pending, which comes with no position.
				if (position == selectedIndex || position == RecyclerView.NoPosition)
				{
					return;
				}

				var service = items[position];
				// The selection is updated before the listener runs, so the strip already shows
				// the new service when the host reacts.
				SetSelectedItem(position, true);
				if (serviceChangeListener != null)
				{
					serviceChangeListener.OnServiceSelected(service);
				}
			}
        }

        /// <summary>
        /// A nested holder, separate from the namespace-level ViewHolder, that adds the underline
        /// view Line.
        /// </summary>
        private class ViewHolder : RecyclerView.ViewHolder
        {
            public View MainView { get; private set; }
            public ImageView Image { get; private set; }
            public View Line { get; private set; }

            public ViewHolder(View view, Action<int> callback) : base(view)
            {
                MainView = view;
                Image = view.FindViewById<ImageView>(Resource.Id.img);
                Line = view.FindViewById(Resource.Id.line);
                // Reports AdapterPosition as read at the moment of the tap.
                view.Click += (sender, e) => callback(AdapterPosition);
            }
        }


        private class HorizontalSpaceItemDecoration : RecyclerView.ItemDecoration
		{
			private int horizontalSpaceWidth;

			public HorizontalSpaceItemDecoration(int horizontalSpaceWidth)
			{
				this.horizontalSpaceWidth = horizontalSpaceWidth;
			}

			public override void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
			{
				// Only the right edge gets the gap, so every item, the last one included, is
				// followed by the space.
				outRect.Right = horizontalSpaceWidth;
			}
		}

        private class NavigationSelectedItemAnimator
        {
            private Animation EnterAnimation;
            private Animation ExitAnimation;
            /// <summary>
            /// Read from a dimension resource as a raw float, with references resolved, and used as
            /// the resting scale of the selected icon.
            /// </summary>
            private float growthScale; 
            private const float normalScale = 1.0f;
            private NavigationAdapter adapter;

            public NavigationSelectedItemAnimator(Context p_context, NavigationAdapter adapter, int p_res_anim_id_enter, int p_res_anim_id_exit)
            {
                this.adapter = adapter;
                var value = new TypedValue();
                p_context.Resources.GetValue(Resource.Dimension.scale_growth, value, true);
                growthScale = value.Float;


                // Each animation is loaded once and reused on every holder.
                EnterAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(p_context, p_res_anim_id_enter);
                ExitAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(p_context, p_res_anim_id_exit);
            }

            public void Animate(ViewHolder view, bool zoom)
            {
                var v = view.Image;
                // Clearing first stops any animation still running on a reused image before the
                // new one starts.
                v.ClearAnimation();
                if (zoom)
                {
                    v.StartAnimation(EnterAnimation);
                }
                else
                {
                    v.StartAnimation(ExitAnimation);
                }
            }

            public void SetViewAsSelected(ViewHolder view)
            {
                var v = view.Image;
                v.ScaleX = growthScale;
                v.ScaleY = growthScale;
            }

            public void SetViewAsNotSelected(ViewHolder view)
            {
                // Resets the scale to 1.0 so that a recycled holder which was selected does not
                // stay enlarged.
                var v = view.Image;
                v.ScaleX = normalScale;
                v.ScaleY = normalScale;
            }
        }

    }
}
