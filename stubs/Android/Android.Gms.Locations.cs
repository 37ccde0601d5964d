// Stand-in for the Android framework (Mono.Android): Android.Locations and Google Play services
// (Android.Gms.*) as the project calls them. Positions, addresses and Play services status come
// from the device settings (Android.Host.Device); the map is an object model without rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Util;

namespace Android.Locations
{
    public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }

    public enum Power { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    public class Location : Java.Lang.Object, IParcelable
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public double Altitude { get; set; }
        public float Bearing { get; set; }
        public float Speed { get; set; }
        /// <summary>UTC milliseconds since the epoch.</summary>
        public long Time { get; set; }
    }

    public class Address : Java.Lang.Object
    {
        readonly List<string> lines = new List<string>();

        public Address(Locale locale) { }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int MaxAddressLineIndex => lines.Count - 1;

        public string GetAddressLine(int index) => index >= 0 && index < lines.Count ? lines[index] : null;

        public void SetAddressLine(int index, string line)
        {
            while (lines.Count <= index) lines.Add(null);
            lines[index] = line;
        }

        public override string ToString() => string.Join(", ", lines.Where(l => l != null));
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location) { Location = location; }

        public Location Location { get; }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider) { Provider = provider; }

        public string Provider { get; }
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider) { Provider = provider; }

        public string Provider { get; }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras) { Provider = provider; Status = status; Extras = extras; }

        public string Provider { get; }
        public Availability Status { get; }
        public Bundle Extras { get; }
    }

    /// <summary>
    /// The device's position: "gps" is enabled as Device.GpsEnabled says, "network" always; the last
    /// fix is Device.LastKnownLocation; Device.SetLocation pushes a fix to the registered listeners.
    /// </summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        readonly List<(string provider, ILocationListener listener)> listeners = new List<(string, ILocationListener)>();

        internal LocationManager() { }

        public bool IsProviderEnabled(string provider) => provider != GpsProvider || Device.GpsEnabled;

        public string GetBestProvider(Criteria criteria, bool enabledOnly) => !enabledOnly || Device.GpsEnabled ? GpsProvider : NetworkProvider;

        public Location GetLastKnownLocation(string provider) => IsProviderEnabled(provider) ? Device.LastKnownLocation : null;

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners) { RemoveUpdates(listener); listeners.Add((provider, listener)); }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.RemoveAll(l => l.listener == listener);
        }

        /// <summary>Delivers a fix on the main thread to the listeners whose provider is enabled, as the framework does for listeners registered there.</summary>
        internal void Deliver(Location location) => MainThread.Post(() =>
        {
            (string provider, ILocationListener listener)[] targets;
            lock (listeners) targets = listeners.ToArray();
            foreach (var l in targets) if (IsProviderEnabled(l.provider)) l.listener.OnLocationChanged(location);
        });
    }

    /// <summary>
    /// Looks addresses up in the device's gazetteer (Device.Addresses): by position the nearest
    /// within 5 km, nearest first; by name those whose lines contain the text (case and accents ignored).
    /// </summary>
    public class Geocoder : Java.Lang.Object
    {
        const double RadiusKm = 5;

        public Geocoder(Context context) { }
        public Geocoder(Context context, Locale locale) { }

        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
        {
            // Equirectangular distance in km: precise enough within a city.
            double Km(Address a) => 111.2 * Math.Sqrt(Math.Pow(a.Latitude - latitude, 2) + Math.Pow((a.Longitude - longitude) * Math.Cos(latitude * Math.PI / 180), 2));
            lock (Device.Addresses)
                return new JavaList<Address>(Device.Addresses.Where(a => Km(a) <= RadiusKm).OrderBy(Km).Take(maxResults));
        }

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            Task.Run(() => GetFromLocation(latitude, longitude, maxResults));

        public IList<Address> GetFromLocationName(string locationName, int maxResults)
        {
            lock (Device.Addresses)
                return new JavaList<Address>(Device.Addresses
                    .Where(a => System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(a.ToString(), locationName ?? "",
                        System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) >= 0)
                    .Take(maxResults));
        }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
        public const int ServiceInvalid = 9;
    }

    /// <summary>Play services status as Device.PlayServicesStatus says (ConnectionResult.Success by default).</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => Device.PlayServicesStatus;

        public bool IsUserResolvableError(int errorCode) => errorCode is ConnectionResult.ServiceMissing or ConnectionResult.ServiceVersionUpdateRequired
            or ConnectionResult.ServiceDisabled or ConnectionResult.ServiceInvalid;

        public string GetErrorString(int errorCode) => errorCode switch
        {
            ConnectionResult.Success => "SUCCESS",
            ConnectionResult.ServiceMissing => "SERVICE_MISSING",
            ConnectionResult.ServiceVersionUpdateRequired => "SERVICE_VERSION_UPDATE_REQUIRED",
            ConnectionResult.ServiceDisabled => "SERVICE_DISABLED",
            ConnectionResult.ServiceInvalid => "SERVICE_INVALID",
            _ => "UNKNOWN_ERROR_CODE(" + errorCode + ")",
        };

        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode) =>
            new AlertDialog.Builder(activity).SetMessage(GetErrorString(errorCode)).SetPositiveButton(Resource.String.Ok, (EventHandler<DialogClickEventArgs>)null).Create();
    }

    public class ErrorDialogFragment : DialogFragment
    {
        Dialog dialog;

        public static ErrorDialogFragment NewInstance(Dialog dialog) => new ErrorDialogFragment { dialog = dialog };

        public override Dialog OnCreateDialog(Bundle savedInstanceState) => dialog;
    }
}

namespace Android.Gms.Common.Apis
{
    /// <summary>The Play services client; one project file imports this namespace.</summary>
    public class GoogleApiClient : Java.Lang.Object { }
}

namespace Android.Gms.Location
{
    /// <summary>The fused location API; one project file imports this namespace.</summary>
    public class LocationServices : Java.Lang.Object { }
}

namespace Android.Gms.Maps
{
    public class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(Func<CameraPosition, CameraPosition> p_apply) { Apply = p_apply; }

        internal Func<CameraPosition, CameraPosition> Apply { get; }
    }

    public class CameraUpdateFactory : Java.Lang.Object
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(_ => cameraPosition);
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom, c.Tilt, c.Bearing));
    }

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool CompassEnabled { get; set; }
        public bool MapToolbarEnabled { get; set; }
        public bool MyLocationButtonEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
    }

    /// <summary>
    /// The map's state: camera, markers, settings. The user's hand (Device.DragMap,
    /// TapMyLocationButton, TapMarker) and the device's fixes (Device.SetLocation) raise its events.
    /// </summary>
    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        /// <summary>Every map handed out since the app started (main thread only).</summary>
        internal static readonly List<GoogleMap> All = new List<GoogleMap>();
        internal readonly List<Marker> markers = new List<Marker>();
        readonly MapFragment fragment;
        readonly IOnMapReadyCallback owner;
        CameraPosition camera = new CameraPosition(new LatLng(0, 0), 2, 0, 0);
        bool myLocationEnabled;

        internal GoogleMap(MapFragment p_fragment, IOnMapReadyCallback p_owner) { fragment = p_fragment; owner = p_owner; }

        /// <summary>The activity showing the map: the fragment's, else that of the view or activity that asked for it.</summary>
        internal Activity Activity => fragment.Activity ?? (owner as View)?.Context as Activity ?? owner as Activity;

        /// <summary>
        /// The view the map is drawn in: the fragment's own view, else the place the layout gave the
        /// fragment, else the view that asked for the map (a map-host view).
        /// </summary>
        internal View View => fragment.View ?? (fragment.Id > 0 ? fragment.Activity?.FindViewById(fragment.Id) : null) ?? owner as View;

        /// <summary>Read-only; MoveCamera applies changes.</summary>
        public CameraPosition CameraPosition => camera;
        public int MapType { get; set; } = MapTypeNormal;
        public UiSettings UiSettings { get; } = new UiSettings();

        /// <summary>Turning the my-location layer on reports the device's current fix soon after, as the layer does.</summary>
        public bool MyLocationEnabled
        {
            get => myLocationEnabled;
            set
            {
                myLocationEnabled = value;
                Android.Locations.Location fix = Device.LastKnownLocation;
                if (value && fix != null) MainThread.Post(() => OnMyLocation(fix));
            }
        }

        public event EventHandler<CameraChangeEventArgs> CameraChange;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<MyLocationButtonClickEventArgs> MyLocationButtonClick;
        public event EventHandler<MyLocationChangeEventArgs> MyLocationChange;

        public Marker AddMarker(MarkerOptions options)
        {
            var m = new Marker(this, options);
            markers.Add(m);
            return m;
        }

        public void MoveCamera(CameraUpdate update)
        {
            camera = update.Apply(camera);
            CameraPosition moved = camera;
            MainThread.Post(() => CameraChange?.Invoke(this, new CameraChangeEventArgs(moved)));
        }

        /// <summary>The camera moved by the user (a drag, or the default of a button or marker tap); CameraChange follows at once.</summary>
        internal void UserMove(LatLng target)
        {
            camera = new CameraPosition(target, camera.Zoom, camera.Tilt, camera.Bearing);
            CameraChange?.Invoke(this, new CameraChangeEventArgs(camera));
        }

        internal void OnMyLocation(Android.Locations.Location fix)
        {
            if (myLocationEnabled) MyLocationChange?.Invoke(this, new MyLocationChangeEventArgs(fix));
        }

        /// <summary>The my-location button (shown when the layer and the button are enabled): unless handled, the camera goes to the fix.</summary>
        internal bool TapMyLocationButton()
        {
            if (!myLocationEnabled || !UiSettings.MyLocationButtonEnabled) return false;
            var e = new MyLocationButtonClickEventArgs(false);
            MyLocationButtonClick?.Invoke(this, e);
            Android.Locations.Location fix = Device.LastKnownLocation;
            if (!e.Handled && fix != null) UserMove(new LatLng(fix.Latitude, fix.Longitude));
            return true;
        }

        /// <summary>A tap on a marker: unless handled, its info window opens and the camera centres on it.</summary>
        internal void TapMarker(Marker marker)
        {
            var e = new MarkerClickEventArgs(false, marker);
            MarkerClick?.Invoke(this, e);
            if (e.Handled) return;
            marker.ShowInfoWindow();
            UserMove(marker.Position);
        }

        public class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition position) { Position = position; }

            public CameraPosition Position { get; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker) { Handled = handled; Marker = marker; }

            public bool Handled { get; set; }
            public Marker Marker { get; }
        }

        public class MyLocationButtonClickEventArgs : EventArgs
        {
            public MyLocationButtonClickEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }

        public class MyLocationChangeEventArgs : EventArgs
        {
            public MyLocationChangeEventArgs(Android.Locations.Location location) { Location = location; }

            public Android.Locations.Location Location { get; }
        }
    }

    /// <summary>A framework fragment holding a map; GetMapAsync hands the map over on the main thread.</summary>
    public class MapFragment : Android.App.Fragment
    {
        GoogleMap map;

        public void GetMapAsync(IOnMapReadyCallback callback) => MainThread.Post(() =>
        {
            if (map == null) GoogleMap.All.Add(map = new GoogleMap(this, callback));
            callback.OnMapReady(map);
        });
    }
}

namespace Android.Gms.Maps.Model
{
    public class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int p_resourceId) { ResourceId = p_resourceId; }

        internal int ResourceId { get; }
    }

    public class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    /// <summary>Read-only, as the framework's is; a changed one is made with its Builder.</summary>
    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; Tilt = tilt; Bearing = bearing; }

        public LatLng Target { get; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }

        /// <summary>Builds a camera position from an earlier one with some parts changed.</summary>
        public sealed class Builder : Java.Lang.Object
        {
            LatLng target;
            float zoom, tilt, bearing;

            public Builder(CameraPosition previous) { target = previous.Target; zoom = previous.Zoom; tilt = previous.Tilt; bearing = previous.Bearing; }

            public Builder Target(LatLng location) { target = location; return this; }
            public Builder Zoom(float zoom) { this.zoom = zoom; return this; }
            public Builder Tilt(float tilt) { this.tilt = tilt; return this; }
            public Builder Bearing(float bearing) { this.bearing = bearing; return this; }
            public CameraPosition Build() => new CameraPosition(target, zoom, tilt, bearing);
        }
    }

    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position;
        internal string Title, Snippet;
        internal BitmapDescriptor Icon;

        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public class Marker : Java.Lang.Object
    {
        readonly Android.Gms.Maps.GoogleMap map;
        BitmapDescriptor icon;

        internal Marker(Android.Gms.Maps.GoogleMap p_map, MarkerOptions o)
        {
            map = p_map; Position = o.Position; Title = o.Title; Snippet = o.Snippet; icon = o.Icon;
        }

        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public bool IsInfoWindowShown { get; private set; }

        public void SetIcon(BitmapDescriptor icon) => this.icon = icon;
        public void ShowInfoWindow() => IsInfoWindowShown = true;
        public void Remove() => map.markers.Remove(this);
    }
}
