using System.Collections.Generic;

using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Views.Maps
{
	/// <summary>
	/// Base of the map views. It inflates view_map (map area, pin, progress, the area1 message, the
	/// options check box and the action buttons), asks for the map and keeps the vehicle markers.
	/// Subclasses find their own views in afterInflate and set the map up in OnMapReady.
	/// </summary>
	public abstract class HTMapView : RelativeLayout, IOnMapReadyCallback
	{
		/// <summary>
		/// Null until OnMapReady has run.
		/// </summary>
		protected GoogleMap map;
		protected MapFragment mapFrag;
		protected List<VehicleInfoForMap> vehicles_info = new List<VehicleInfoForMap>();
		protected MarkerTable vehicles_markers = new MarkerTable();
		protected IAvailableVehicles AvailableVehiclesInterface;
		protected IMapActions MapActionsInterface;
		protected CheckBox ChkOption;

		TextView lblArea1;
		View btnEstimate;

		public LatLng PickupPosition { get; set; }
		public LatLng DropPosition { get; set; }

		public bool ShowEstimationButton
		{
			set
			{
				btnEstimate.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		protected HTMapView(Context p_context) : base(p_context)
		{
			init(p_context);
		}

		protected HTMapView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context);
		}

		/// <summary>
		/// Each button and the options box report through the IMapActions listener; they show only
		/// once one is set, so a map that only displays a call has none.
		/// </summary>
		void init(Context p_context)
		{
			LayoutInflater l_inflater = (LayoutInflater)p_context.GetSystemService(Context.LayoutInflaterService);
			View l_view = l_inflater.Inflate(Resource.Layout.view_map, this, true);

			lblArea1 = l_view.FindViewById<TextView>(Resource.Id.area1);
			btnEstimate = l_view.FindViewById(Resource.Id.btn_estimate);
			ChkOption = l_view.FindViewById<CheckBox>(Resource.Id.options);

			ChkOption.CheckedChange += (sender, e) => onAction(e.IsChecked ? EnumMapActionId.AddressesExpanded : EnumMapActionId.AddressesCollapsed);
			l_view.FindViewById(Resource.Id.btn_my_orders).Click += (sender, e) => onAction(EnumMapActionId.ShowCallState);
			btnEstimate.Click += (sender, e) => onAction(EnumMapActionId.Estimate);
			l_view.FindViewById(Resource.Id.btn_order).Click += (sender, e) => onAction(EnumMapActionId.Call);
			l_view.FindViewById(Resource.Id.btn_debug).Click += (sender, e) => onAction(EnumMapActionId.Debug);

			afterInflate(l_view);

			// The map comes back through OnMapReady on the main thread.
			mapFrag = new MapFragment();
			mapFrag.GetMapAsync(this);
		}

		protected abstract void afterInflate(View view);
		protected abstract void initAllMarkersOnMap();
		public abstract void OnMapReady(GoogleMap p_map);

		void onAction(EnumMapActionId p_action)
		{
			if (MapActionsInterface != null)
				MapActionsInterface.OnAction(p_action);
		}

		public void SetAvailableVehiclesListener(IAvailableVehicles p_listener)
		{
			AvailableVehiclesInterface = p_listener;
		}

		public void SetIMapActionListener(IMapActions p_listener)
		{
			MapActionsInterface = p_listener;
			FindViewById(Resource.Id.options).Visibility = ViewStates.Visible;
			FindViewById(Resource.Id.pnl_action1).Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// A negative zoom keeps the current one.
		/// </summary>
		public void MoveCameraTo(LatLng p_position, int p_zoom)
		{
			float l_zoom = p_zoom < 0 ? map.CameraPosition.Zoom : p_zoom;
			map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(p_position, l_zoom));
		}

		/// <summary>
		/// Does nothing before the map is ready or while no pickup is known.
		/// </summary>
		public void UpdateCameraToCenterPickup()
		{
			if (map != null && PickupPosition != null)
				MoveCameraTo(PickupPosition, -1);
		}

		/// <summary>
		/// p_markers removes the vehicle markers from the map; p_vehicles also forgets the vehicles.
		/// </summary>
		public void Clear(bool p_markers, bool p_vehicles)
		{
			if (p_markers)
			{
				foreach (Marker l_marker in vehicles_markers.Values)
					l_marker.Remove();
				vehicles_markers.Clear();
			}

			if (p_vehicles)
				vehicles_info.Clear();
		}

		/// <summary>
		/// Replaces the vehicles shown; a positive zoom is applied around the current camera target.
		/// </summary>
		public void ShowVehicles(List<VehicleInfoForMap> p_vehicles, float p_map_zoom)
		{
			Clear(true, true);
			vehicles_info.AddRange(p_vehicles);
			foreach (VehicleInfoForMap l_vehicle in vehicles_info)
				vehicles_markers[l_vehicle.Vignette] = createVehicleMarker(l_vehicle);

			if (p_map_zoom > 0)
				map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(map.CameraPosition.Target, p_map_zoom));
		}

		public void ClearVehicles()
		{
			Clear(true, true);
		}

		public void ShowArea1(int p_string_res_id)
		{
			lblArea1.Text = Resources.GetString(p_string_res_id);
			lblArea1.Visibility = ViewStates.Visible;
		}

		public void HideArea1()
		{
			lblArea1.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Returns null, and adds nothing, while DropPosition is unset (null or latitude -1).
		/// </summary>
		protected Marker createDropMarker(string p_address)
		{
			if (DropPosition == null || DropPosition.Latitude == -1)
				return null;

			MarkerOptions l_options = new MarkerOptions()
				.SetPosition(DropPosition)
				.SetTitle(Resources.GetString(Resource.String.drop))
				.SetSnippet(p_address)
				.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.letter_b));
			return map.AddMarker(l_options);
		}

		/// <summary>
		/// The pickup marker is titled with its address.
		/// </summary>
		protected Marker createPickupMarker(string p_address)
		{
			MarkerOptions l_options = new MarkerOptions()
				.SetPosition(PickupPosition)
				.SetTitle(p_address);
			return map.AddMarker(l_options);
		}

		protected Marker createVehicleMarker(VehicleInfoForMap p_vehicle)
		{
			MarkerOptions l_options = new MarkerOptions()
				.SetPosition(new LatLng(p_vehicle.Latitude, p_vehicle.Longitude))
				.SetTitle(p_vehicle.InfoTitle)
				.SetSnippet(p_vehicle.InfoSubTitle)
				.SetIcon(BitmapDescriptorFactory.FromResource(MainModule.GetVehicleResourceId(p_vehicle.Type)));
			return map.AddMarker(l_options);
		}

		/// <summary>
		/// Vehicle markers by vignette; reading a vignette that has no marker gives null.
		/// </summary>
		protected class MarkerTable : Dictionary<string, Marker>
		{
			public new Marker this[string p_vignette]
			{
				get
				{
					Marker l_marker;
					TryGetValue(p_vignette, out l_marker);
					return l_marker;
				}
				set
				{
					base[p_vignette] = value;
				}
			}
		}
	}
}
