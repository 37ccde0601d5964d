/*
 * Provides the base for a grid of service tiles and for its adapter. A subclass supplies the
 * adapter through GetAdapter and may override getData for the initial items, which default to an
 * empty list. ReloadData later replaces the items with every service returned by Operations.
 * DashboardAdapter binds each tile's icon and localized name, then passes the row to the
 * subclass's CompleteBindView; its OnItemClick reports the tapped service to the listener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using GarteDor.Core.Model;
using Java.Util;
using GarteDor.Core.Business;
using GarteDor.Core.Interfaces;

namespace GarteDor.Droid.Common.Fragments
{
    public abstract class ServicesDashboardFragment : Fragment
    {
        protected RecyclerView recyclerView;
        protected DashboardAdapter adapter;
        /// <summary>
        /// Taken from the hosting context in OnAttach, which runs before OnCreateView, so
        /// GetAdapter can pass it on. It is cleared again in OnDetach.
        /// </summary>
        protected IServiceChangeListener serviceChangeListener;

        protected abstract DashboardAdapter GetAdapter(Context p_context, List<ServiceInfo> p_services);

        /// <summary>
        /// Read only in OnCreateView, so a subclass must change it before the view is built to get
        /// a different column count.
        /// </summary>
        protected int GridColumns = 3;

        public ServicesDashboardFragment() : base(){}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_services_dashboard, container, false);
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            recyclerView.SetLayoutManager(new GridLayoutManager(Context, GridColumns));
            adapter = GetAdapter(view.Context, getData());
            recyclerView.SetAdapter(adapter);
            recyclerView.SetItemAnimator(new DefaultItemAnimator());
            // Tells the RecyclerView that its own size does not depend on the adapter's contents,
            // so changes to the items do not make it measure itself again.
            recyclerView.HasFixedSize = true;

            return view;
        }

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			if (context is IServiceChangeListener)
			{
				serviceChangeListener = (IServiceChangeListener)context;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			serviceChangeListener = null;
		}

        protected virtual List<ServiceInfo> getData()
        {
            return new List<ServiceInfo>();
        }

        public void ReloadData()
        {
			// The Items setter already notifies the adapter; the data is swapped as a whole new
			// list.
			adapter.Items = Operations.GetAllServicesAsServiceInfo();
			adapter.NotifyDataSetChanged();
        }

        

    }

	public abstract class DashboardAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Holds the list it was given by reference; the Items setter replaces it as a whole.
		/// </summary>
		protected List<ServiceInfo> items;
		protected IServiceChangeListener serviceChangeListener;

		public DashboardAdapter(Context p_context, List<ServiceInfo> p_services, IServiceChangeListener p_listener)
		{
			items = p_services;
			serviceChangeListener = p_listener;
		}

		public override int ItemCount
		{
			get
			{
                return items.Count;
			}
		}

		public List<ServiceInfo> Items
		{
            get
            {
                return items;
            }
            set
            {
                items = value;
				NotifyDataSetChanged();
            }
		}

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            ViewHolder view = holder as ViewHolder;
			var s = items [position];

			// MainModule maps the service's icon key to a drawable resource id.
			int image_resource = MainModule.GetServiceIconResourceId(s.Icon);
			view.Image.SetImageResource(image_resource);
            // The name follows the language code of the device's current locale.
            view.Text.Text = s.GetName(Locale.Default.Language); 

            CompleteBindView(s, view);
		}

        protected abstract void CompleteBindView(ServiceInfo p_service, ViewHolder view);

		/// <summary>
		/// The listener is checked for null because the host may not implement it. A tap while a
		/// layout is pending comes with no position and is ignored.
		/// </summary>
		protected void OnItemClick(int position)
		{
			if (position == RecyclerView.NoPosition)
				return;

            var service = items [position];

			if (serviceChangeListener != null)
			{
                serviceChangeListener.OnServiceSelected(service);
			}
		}
    }

    public class ViewHolder : RecyclerView.ViewHolder
	{
		public View MainView { get; private set; }
		public ImageView Image { get; private set; }
		public TextView Text { get; private set; }

        public ViewHolder(View view, Action<int> callback) : base(view)
		{
			MainView = view;     
            Image = view.FindViewById<ImageView>(Resource.Id.img);
			Text = view.FindViewById<TextView>(Resource.Id.txt);
            // AdapterPosition is read at the moment of the tap, so the callback gets the row's
            // current position even after items have moved.
            view.Click += (sender, e) => callback(AdapterPosition);
		}
	}

}
