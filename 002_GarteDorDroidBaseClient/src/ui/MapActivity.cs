/*
 * Shows a standalone Google map from the activity_map layout. OnCreate inflates the layout and
 * requests the map asynchronously, and OnMapReady then stores the map, sets zoom controls, the
 * location layer and the toolbar, places one marker at the initial camera target and subscribes to
 * camera changes. The touch-wrapper callback and the camera-change handler do not change the map,
 * so the marker stays where it was first placed.
 */
using Android.App;
using Android.Views;
using Android.OS;
using Android.Graphics;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using GarteDor.Droid.Common;
using GarteDor.Droid.Common.UI;
using Java.Net;
using Android.Views.Animations;
using Android.Content;
using GarteDor.Core.Interfaces;
using Android.Locations;
using GarteDor.Droid.Common.Views;
using GarteDor.Core.Model;
using Android.Util;
using GarteDor.Droid.Common.Utility;
using GarteDor.Core.Common.Data;
using Android.Support.V4.App;
using GarteDor.Core.Business;
using GarteDor.Droid.BaseClient.Fragments;
using GarteDor.Droid.BaseClient.Utility;
using Android.Support.Design.Widget;
using GarteDor.Droid.Common.Fragments;
using Java.Util;
using GarteDor.Droid.Common.Utility.TouchableWrapper;
using GarteDor.Droid.Common.Dialogs;
using Android.Preferences;

namespace GarteDor.Droid.BaseClient.ui
{
    [Activity(Label = "MapActivity")]
    public class MapActivity : BaseActivity, IOnMapReadyCallback, TouchableWrapper.IUpdateMapAfterUserInteraction
    {
        /// <summary>
        /// Null until OnMapReady runs, so any code that uses it has to wait for that callback.
        /// </summary>
        protected GoogleMap map;
        protected Android.Gms.Maps.Model.Marker marker;

        /// <summary>
        /// Required by TouchableWrapper.IUpdateMapAfterUserInteraction; this activity does nothing
        /// after user drags or zooms.
        /// </summary>
        public void OnUpdateMapAfterUserInteraction()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.activity_map);
            setupActionBar();

            this.FragmentManager.
                FindFragmentById<MapFragment>(Resource.Id.map).
                GetMapAsync(this);
        }

        // map methods

        public void OnMapReady(GoogleMap p_map)
        {
            this.map = p_map;

            // set-up map ui--------------------------------------------------
            p_map.MapType = GoogleMap.MapTypeNormal;
            p_map.UiSettings.ZoomControlsEnabled = true;
            p_map.UiSettings.CompassEnabled = false;
            p_map.UiSettings.MapToolbarEnabled = false;
            p_map.UiSettings.MyLocationButtonEnabled = true;

            // Turning on the my-location layer needs location permission at runtime; the location
            // button enabled above appears only with this on.
            p_map.MyLocationEnabled = true;

            // The marker starts wherever the camera points when the map becomes ready.
            MarkerOptions options = new MarkerOptions()
                .SetTitle("ZZZZ")
                .SetSnippet("holder")
                .SetPosition(map.CameraPosition.Target);
            this.marker = map.AddMarker(options);

            // Handler for every camera move; it reads the new target and does nothing more with
            // the map.
            map.CameraChange += map_CameraChange;
            // Turned back on after being disabled above, so the toolbar ends up enabled.
            map.UiSettings.MapToolbarEnabled = true;
        }

        private void map_CameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            LatLng pos = e.Position.Target;
        }

    }
}
