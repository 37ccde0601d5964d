/*
 * Map view for the status of an existing call, showing the pickup, the drop and vehicle markers.
 * Call must be assigned before inflation and before the map is ready, because afterInflate reads
 * it and initAllMarkersOnMap dereferences it. OnMapReady sets up the controls and centres the
 * camera on PickupPosition, then rebuilds the markers: the pickup marker plus one marker per entry
 * in vehicles_info, keyed by vignette. Get, Exist and RemoveVehicle match vignettes without regard
 * to case. AddVehicle and RemoveVehicle change only the list and touch no marker. Creating or
 * removing the departure or arrival marker recentres the camera on the pickup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Views.Maps
{
	public class HTCallStatusMapView : HTMapView
	{
		/// <summary>
		/// Each is null while its marker is absent, which the Create methods use to choose between
		/// adding a marker and moving it.
		/// </summary>
		protected Marker pickupMarker, dropMarker;
		/// <summary>
		/// Gets and sets the current zoom.
		/// </summary>
		/// <value>The default zoom.</value>
		public float DefaultZoom { get; set; }
		public CallItemForStatus Call { get; set; }

		#region Constructors and Event handlers

		/// <summary>
		/// Initializes a new instance of the <see cref="HTCallStatusMapView"/> class.
		/// </summary>
		/// <param name="p_context">Context.</param>
		public HTCallStatusMapView(Context p_context) : base(p_context) {}
		public HTCallStatusMapView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs) {}

		#endregion

		/// <summary>
		/// The list is cut down to the single accepted vehicle before the rebuild, so that vehicle
		/// gets the only vehicle marker.
		/// </summary>
		public void SetAcceptedVehicle(VehicleInfoForMap p_vehicle)
		{
			vehicles_info.Clear();
			vehicles_info.Add(p_vehicle);
			initAllMarkersOnMap(); // remove all vehicles and display only the marker with highlighted MapPosition

			// Looks up the marker by the vignette under which initAllMarkersOnMap has just stored
			// it.
			var vmarker = vehicles_markers[p_vehicle.Vignette];
			if (vmarker != null)
			{
				vmarker.Title = p_vehicle.InfoTitle;
				vmarker.Snippet = p_vehicle.InfoSubTitle;
				vmarker.Position = new LatLng(p_vehicle.Latitude, p_vehicle.Longitude);
                // The icon is set and the window opened only when the window is not yet shown, so
                // a repeat call updates the text and position without reopening it.
                if(!vmarker.IsInfoWindowShown)
                {
                    vmarker.SetIcon(BitmapDescriptorFactory.FromResource(MainModule.GetVehicleResourceId(p_vehicle.Type)));
                    vmarker.ShowInfoWindow();
                }
			}
		}

		public void UpdateVehiclePositionOnMap(VehicleInfoForMap p_vehicle)
		{
			// A known vehicle gets its stored data replaced and its marker moved. An unknown one is
			// added to the list and given a new marker.
			var vehicle = Get(p_vehicle.Vignette);
			if(vehicle != null)
			{
				// Replaced in place, so the list keeps its order.
				vehicles_info[vehicles_info.IndexOf(vehicle)] = p_vehicle;
				var vmarker = vehicles_markers[p_vehicle.Vignette];
				if (vmarker != null)
				{
					vmarker.Position = new LatLng(p_vehicle.Latitude, p_vehicle.Longitude);
					vmarker.Title = p_vehicle.InfoTitle;
					vmarker.Snippet = p_vehicle.InfoSubTitle;
				} else {
					vmarker = createVehicleMarker(p_vehicle);
					vehicles_markers.Add(p_vehicle.Vignette, vmarker);
				}
			}else{
				vehicles_info.Add(p_vehicle);
				var vmarker = createVehicleMarker(p_vehicle);
				vehicles_markers.Add(p_vehicle.Vignette, vmarker);
			}
		}

		protected override void afterInflate(View view)
		{
			// A null Call or a latitude of zero or below leaves PickupPosition as it was.
			if (Call != null && Call.SourceLatitude > 0)
			{
				PickupPosition = new LatLng(Call.SourceLatitude, Call.SourceLongitude);
			}
		}
		protected override void initAllMarkersOnMap()
		{
			Clear(true, false); // remove all vehicles

			if(Call.SourceLatitude > 0)
			{
				// Recomputed from Call on every rebuild, so a change made to PickupPosition
				// elsewhere is overwritten here.
				PickupPosition = new LatLng(Call.SourceLatitude, Call.SourceLongitude);
				pickupMarker = createPickupMarker(Call.SourceAddress);
			}

			Marker vmarker;
			// Each vehicle in the list gets a fresh marker stored under its vignette.
			foreach(VehicleInfoForMap vehicle in vehicles_info)
			{
				vmarker = createVehicleMarker(vehicle);
				vehicles_markers.Add(vehicle.Vignette, vmarker);
			}
		}
		public void CreateDepartureMarker(string p_address)
		{
			if (pickupMarker == null)
			{
				pickupMarker = createPickupMarker(p_address);
			} else {
				pickupMarker.Position = PickupPosition;
				pickupMarker.Snippet = p_address;
			}

			// Needs a non-null PickupPosition. It asks for vehicles around the pickup before
			// recentring.
			AvailableVehiclesInterface.GetAvailableVehicles(PickupPosition.Latitude, PickupPosition.Longitude);
			UpdateCameraToCenterPickup();
		}
		public void RemoveDepartureMarker()
		{
			if (pickupMarker != null)
			{
				pickupMarker.Remove();
				// Cleared so that the next CreateDepartureMarker draws a new marker.
				pickupMarker = null;
			}
			// The camera is recentred even when there was no marker to remove.
			UpdateCameraToCenterPickup();
		}
		public void SetPickupMarkerAddress(string p_address)
		{
			if (pickupMarker != null)
			{
				pickupMarker.Snippet = p_address;
			}
		}
		public void CreateArrivalMarker(string p_address)
		{
			if (dropMarker == null)
			{
				dropMarker = createDropMarker(p_address);
			} else {
				dropMarker.Position = DropPosition;
				dropMarker.Snippet = p_address;
			}
			UpdateCameraToCenterPickup();
		}
		public void RemoveArrivalMarker()
		{
			if (dropMarker != null)
			{
				dropMarker.Remove();
				// Cleared so that the next CreateArrivalMarker draws a new marker.
				dropMarker = null;
			}
			UpdateCameraToCenterPickup();
		}
		public void SetDropMarkerAddress(string p_address)
		{
			if (dropMarker != null)
			{
				dropMarker.Snippet = p_address;
			}
		}
		public GarteDor.Core.Model.VehicleInfoForMap Get(string p_vignette)
		{
			// Returns null when no vehicle matches. For example, "ab12" finds a vehicle stored as
			// "AB12".
			return vehicles_info.FirstOrDefault(l_vehicle => l_vehicle.Vignette.Equals(p_vignette, StringComparison.OrdinalIgnoreCase));
		}
		public bool Exist(string p_vignette)
		{
			// A null list counts as no match.
			if(vehicles_info == null)
			{
				return false;
			}
			return vehicles_info.Any(l_vehicle => l_vehicle.Vignette.Equals(p_vignette, StringComparison.OrdinalIgnoreCase));
		}
		public void AddVehicle(GarteDor.Core.Model.VehicleInfoForMap p_vehicle)
		{
			vehicles_info.Add(p_vehicle);
		}
		public void RemoveVehicle(string p_vignette)
		{
			GarteDor.Core.Model.VehicleInfoForMap vm = Get(p_vignette);
			if(vm != null)
			{
				vehicles_info.Remove(vm);
			}
		}

		public override void OnMapReady(GoogleMap p_map)
		{
			map = p_map;

			// Changing map type
			p_map.MapType = GoogleMap.MapTypeNormal;
			// Enable / Disable zooming controls
			p_map.UiSettings.ZoomControlsEnabled = true;
			// Enable / Disable compass
			p_map.UiSettings.CompassEnabled = false;
            p_map.UiSettings.MapToolbarEnabled = false;
            // setting position of controls : go to current location
            p_map.UiSettings.MyLocationButtonEnabled = true;
            p_map.MyLocationEnabled = true;

			// Fades from the progress view to the map only, because this layout has no pin to
			// show.
			Utility.AnimationUtility.CrossfadeViews(FindViewById(Resource.Id.map_progress), FindViewById(Resource.Id.map), Consts.ShortAnimationDuration);

			// Custom Level zooming
			var camera_position_builder = new CameraPosition.Builder(p_map.CameraPosition);
            // Uses the PickupPosition from afterInflate, since the markers, which recompute it,
            // are built only after the camera move.
            camera_position_builder.Target(PickupPosition);
			camera_position_builder.Zoom(DefaultZoom);
            camera_position_builder.Bearing((float)GarteDor.Core.Common.Consts.CameraBearing);
			camera_position_builder.Tilt((float)GarteDor.Core.Common.Consts.CameraTilt);

			p_map.MoveCamera(CameraUpdateFactory.NewCameraPosition(camera_position_builder.Build()));

			// Built after the camera move, so the pickup point this rebuild computes does not
			// change where the camera was placed.
			initAllMarkersOnMap();
		}
	}
}
