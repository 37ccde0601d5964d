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

        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        internal LocationManager() { }

        public bool IsProviderEnabled(string provider) => provider != GpsProvider || Device.GpsEnabled;

        public string GetBestProvider(Criteria criteria, bool enabledOnly) => !enabledOnly || Device.GpsEnabled ? GpsProvider : NetworkProvider;

        public Location GetLastKnownLocation(string provider) => IsProviderEnabled(provider) ? Device.LastKnownLocation : null;

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.Remove(listener);
        }

        /// <summary>Delivers a fix on the main thread, as the framework does for listeners registered there.</summary>
        internal void Deliver(Location location) => MainThread.Post(() =>
        {
            ILocationListener[] targets;
            lock (listeners) targets = listeners.ToArray();
            foreach (ILocationListener l in targets) l.OnLocationChanged(location);
        });
    }

    /// <summary>Looks addresses up in the device's address book (Device.Addresses): nearest first, or by text.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }
        public Geocoder(Context context, Locale locale) { }

        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
        {
            lock (Device.Addresses)
                return new JavaList<Address>(Device.Addresses
                    .OrderBy(a => Math.Pow(a.Latitude - latitude, 2) + Math.Pow((a.Longitude - longitude) * Math.Cos(latitude * Math.PI / 180), 2))
                    .Take(maxResults));
        }

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            Task.Run(() => GetFromLocation(latitude, longitude, maxResults));

        public IList<Address> GetFromLocationName(string locationName, int maxResults)
        {
            lock (Device.Addresses)
                return new JavaList<Address>(Device.Addresses
                    .Where(a => a.ToString().IndexOf(locationName ?? "", StringComparison.CurrentCultureIgnoreCase) >= 0)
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

    /// <summary>The map's state: camera, markers, settings. Events are raised by the map harness.</summary>
    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        internal readonly List<Marker> markers = new List<Marker>();

        internal GoogleMap() { }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);
        public int MapType { get; set; } = MapTypeNormal;
        public bool MyLocationEnabled { get; set; }
        public UiSettings UiSettings { get; } = new UiSettings();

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

        public void MoveCamera(CameraUpdate update) => CameraPosition = update.Apply(CameraPosition);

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

        public void GetMapAsync(IOnMapReadyCallback callback) => MainThread.Post(() => callback.OnMapReady(map ??= new GoogleMap()));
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

    /// <summary>Mutable, as the project assigns its parts before MoveCamera.</summary>
    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; Tilt = tilt; Bearing = bearing; }

        public LatLng Target { get; set; }
        public float Zoom { get; set; }
        public float Tilt { get; set; }
        public float Bearing { get; set; }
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
