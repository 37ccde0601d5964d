/*
 * Map view for placing a call, with a CustomMarker overlay that holds the service header, the
 * source and destination addresses and points, the destination need and the driver note.
 * afterInflate finds that overlay, links it to the hosting BaseCallActivity as its address
 * listener, and takes pickup and drop points from the current call in CurrentCallManager.
 * OnMapReady sets up the map controls and click handlers and rebuilds the markers. It then centres
 * the camera on the pickup, or waits for the first location fix when there is none. Last, it
 * notifies the listener given to SetOnMapReadyListener, so that listener must be set before the
 * map becomes ready.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Core.Common;
using GarteDor.Droid.Common.UI;
using GarteDor.Core.Interfaces;
using GarteDor.Droid.Common.Utility;

namespace GarteDor.Droid.Common.Views.Maps
{
	public class HTCallMapView : HTMapView
	{
		/// <summary>
		/// Null while no drop marker is on the map. CreateArrivalMarker and UpdateDropMarker fill
		/// it, and RemoveArrivalMarker and RemoveDropMarker clear it.
		/// </summary>
		protected Marker dropMarker;
		public CustomMarker customMarker;
		/// <summary>
		/// When not set before afterInflate, it is taken from the view's context. The cast then
		/// requires that context to be a BaseCallActivity.
		/// </summary>
		public BaseCallActivity ParentActivity;
		/// <summary>
		/// Null means OnMapReady notifies no one.
		/// </summary>
		private IOnMapReady OnMapReadyInterface;

		/// <summary>
		/// Gets and sets the current zoom.
		/// </summary>
		/// <value>The default zoom.</value>
		public float DefaultZoom { get; set; }
		/// <summary>
		/// Write-only. It puts the value into the service_header_balloon format string and sets the
		/// result as the overlay's header. Like the properties below, it needs customMarker, which
		/// exists only after afterInflate.
		/// </summary>
		public string ServiceName
		{
			set
			{
				customMarker.Header = string.Format(Resources.GetString(Resource.String.service_header_balloon), value);
			}
		}
		/// <summary>
		/// This and the following properties keep no state of their own and read and write the
		/// overlay directly.
		/// </summary>
		public string SourceAddress
		{
			get
			{
				return customMarker.Source;
			}
			set
			{
				customMarker.Source = value;
			}
		}
		public LatLng SourceLocation
		{
			get
			{
				return customMarker.SourceLocation;
			}
			set
			{
				customMarker.SourceLocation = value;
			}
		}
		public string DestinationAddress
		{
			get
			{
				return customMarker.Destination;
			}
			set
			{
				customMarker.Destination = value;
			}
		}
		public LatLng DestinationLocation
		{
			get
			{
				return customMarker.DestinationLocation;
			}
			set
			{
				customMarker.DestinationLocation = value;
			}
		}
		public EnumServiceNeedDestination NeedDestination
		{
			get
			{
				return customMarker.NeedDestination;
			}
			set
			{
				customMarker.NeedDestination = value;
			}
		}
		public string NoteForDriver
		{
			get
			{
				return customMarker.Note;
			}
			set
			{
				customMarker.Note = value;
			}
		}

		#region Constructors and Event handlers

		/// <summary>
		/// Initializes a new instance of the <see cref="HTCallMapView"/> class.
		/// </summary>
		/// <param name="p_context">Context.</param>
		public HTCallMapView(Context p_context):base(p_context){}
		public HTCallMapView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs) { }

		/// <param name="view">View on which Inflating will be done.</param>
		protected override void afterInflate(View view)
		{
			// The inflated layout must contain map_pin as a CustomMarker.
			customMarker = view.FindViewById<CustomMarker>(Resource.Id.map_pin);
			// An activity assigned earlier is kept and not replaced by the context.
			if(ParentActivity == null)
			{
				ParentActivity = (BaseCallActivity)view.Context;
			}
			customMarker.SetAddressListener(ParentActivity);

			if (CurrentCallManager.CurrentCall != null)
			{
				// A latitude of zero or below counts as no point, and the position is then left
				// unset.
				if(CurrentCallManager.CurrentCall.SrcLat > 0)
				{
					PickupPosition = CurrentCallManager.SourceLocation;
				}
				if(CurrentCallManager.CurrentCall.DstLat > 0)
				{
					DropPosition = CurrentCallManager.DestinationLocation;
				}
			}
		}

		/// <summary>
		/// One-shot handler. It unsubscribes on the first fix, so the crossfade, the camera move and
		/// the pickup's address lookup (which also asks for vehicles) run only once.
		/// </summary>
		private void OnMyLocationChange(object sender, GoogleMap.MyLocationChangeEventArgs e)
		{
			(sender as GoogleMap).MyLocationChange -= OnMyLocationChange;

			AnimationUtility.CrossfadeViews(new View[]{FindViewById(Resource.Id.map_progress)}, new View[]{FindViewById(Resource.Id.map), FindViewById(Resource.Id.map_pin)}, Consts.ShortAnimationDuration);

			// When a pickup was set in the meantime, the first fix only swaps the progress view
			// for the map.
			if(PickupPosition == null)
			{
				PickupPosition = new LatLng(e.Location.Latitude, e.Location.Longitude);
				MoveCameraTo(PickupPosition, -1);
				ParentActivity.ResolveLocation(PickupPosition.Latitude, PickupPosition.Longitude, false);
			}
		}

		#endregion

		protected override void initAllMarkersOnMap()
		{
			Clear(true, false); // remove all vehicles

			// Without a current call there is no drop point either (afterInflate sets none), so no
			// drop marker is made.
			dropMarker = createDropMarker(CurrentCallManager.CurrentCall?.DstAddress);
		}
		/// <summary>
		/// An existing marker is reused and moved to DropPosition, so DropPosition should be set
		/// before this call.
		/// </summary>
		public void CreateArrivalMarker(string p_address)
		{
			if (dropMarker == null)
			{
				dropMarker = createDropMarker(p_address);
			} else {
				dropMarker.Position = DropPosition;
				dropMarker.Snippet = p_address;
			}
		}
		public void RemoveArrivalMarker()
		{
			if (dropMarker != null)
			{
				dropMarker.Remove();
				// Clearing the field makes the next CreateArrivalMarker add a new marker.
				dropMarker = null;
			}
		}
		/// <summary>
		/// Does nothing while no drop marker exists.
		/// </summary>
		public void SetDropMarkerAddress(string p_address)
		{
			if (dropMarker != null)
			{
				dropMarker.Snippet = p_address;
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

            // Place the zoom controls below the my location button
			View mapView = mapFrag.View;
			// The fragment's view can be null, and the controls then keep their default places.
			if (mapView != null) {
				View locationButton = mapView.FindViewWithTag ("GoogleMapMyLocationButton");

				// Assumes the map's own buttons carry these tags and that the zoom buttons' parent
				// sits in a RelativeLayout, as the cast requires.
				var rlp = (RelativeLayout.LayoutParams)((View)mapView.FindViewWithTag ("GoogleMapZoomInButton").Parent).LayoutParameters;
				// A value of 0 removes the top alignment, so the Below rule decides the place.
				rlp.AddRule (LayoutRules.AlignParentTop, 0);
				rlp.AddRule (LayoutRules.Below, locationButton.Id);
			}

            // On my location button click
            p_map.MyLocationButtonClick += (object sender, GoogleMap.MyLocationButtonClickEventArgs e) =>
            {
                // Uses the app's stored last location, not the map's. Handled false leaves the map
                // to centre on the user, and true stops that default when there is no location.
                var userLocation = Core.Model.SingletonLastKnownLocation.Instance.GetLocation();
				if (userLocation != null) {
					ParentActivity.ResolveLocation(userLocation.Latitude, userLocation.Longitude, false);
					e.Handled = false;
				} else {
					Toast.MakeText(Context, "Unable to locate...", ToastLength.Short).Show();
					e.Handled = true;
				}
            };

			// On map marker click
			p_map.MarkerClick += (object sender, GoogleMap.MarkerClickEventArgs e) =>
			{
				Marker marker = e.Marker;
				if(!marker.IsInfoWindowShown)
                {
					marker.ShowInfoWindow();
				}
				// Every marker click is consumed, so the map's default handling is skipped and
				// only the info window opens.
				e.Handled = true;
			};

			initAllMarkersOnMap();

			// Builds on the map's CameraPosition, which cannot be changed itself. Nothing changes on
			// screen until MoveCamera.
			var camera_position_builder = new CameraPosition.Builder(p_map.CameraPosition);
            // Zoom, bearing and tilt apply in both branches below, and only the target differs.
            camera_position_builder.Zoom(DefaultZoom);
            camera_position_builder.Bearing((float)GarteDor.Core.Common.Consts.CameraBearing);
            camera_position_builder.Tilt((float)GarteDor.Core.Common.Consts.CameraTilt);

            if (PickupPosition != null)
            {
				AnimationUtility.CrossfadeViews(new View[]{FindViewById(Resource.Id.map_progress)}, new View[]{FindViewById(Resource.Id.map), FindViewById(Resource.Id.map_pin)}, Consts.ShortAnimationDuration);
                
				camera_position_builder.Target(PickupPosition);
				p_map.MoveCamera(CameraUpdateFactory.NewCameraPosition(camera_position_builder.Build()));

				// With a known pickup, vehicles are requested at once. The other branch gets them
				// through ResolveLocation on the first fix.
				AvailableVehiclesInterface.GetAvailableVehicles(PickupPosition.Latitude, PickupPosition.Longitude);
            }else{
				p_map.MoveCamera(CameraUpdateFactory.NewCameraPosition(camera_position_builder.Build()));

				p_map.MyLocationChange += OnMyLocationChange;
			}

			// Runs right after the camera is set, in either branch, and does not wait for the
			// first location fix.
			if(OnMapReadyInterface != null)
			{
				OnMapReadyInterface.OnMapReady();
			}
		}
		/// <summary>
		/// Needs map, which OnMapReady assigns, so it must not run before the map is ready.
		/// </summary>
		public void SetPickupAsCameraTarget()
		{
			PickupPosition = map.CameraPosition.Target;
		}
		public void UpdateCallOptionsButtonState(bool p_check)
		{
			ChkOption.Checked = p_check;
		}
		public void UpdateDropMarker(string p_address)
		{
			// A null DropPosition or a latitude of exactly -1 means there is no drop point, and
			// nothing changes.
			if(DropPosition != null && DropPosition.Latitude != -1)
			{
				if(dropMarker != null)
				{
					dropMarker.Position = DropPosition;
					dropMarker.Snippet = p_address;
				}else{
					// Builds the marker here with the drop title and the letter_b icon, instead of
					// through createDropMarker.
					MarkerOptions dropMarkerOptions = new MarkerOptions();
					dropMarkerOptions.SetPosition(DropPosition).SetTitle(Resources.GetString(Resource.String.drop)).SetSnippet(p_address).SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.letter_b));
					dropMarker = map.AddMarker(dropMarkerOptions);
				}
			}
		}
		public void RemoveDropMarker()
		{
			if (dropMarker != null)
			{
				dropMarker.Remove();
				dropMarker = null;
			}
		}
		/// <summary>
		/// Must be called before OnMapReady runs to receive its notification.
		/// </summary>
		public void SetOnMapReadyListener(IOnMapReady p_interface)
		{
			OnMapReadyInterface = p_interface;
		}
	}
}
