/*
 * A started and bound Android service that listens to the platform LocationManager and forwards
 * its callbacks. Clients bind to get a LocationServiceBinder, subscribe to the four events, then
 * call StartLocationUpdates. Each fix first updates SingletonLastKnownLocation and then raises
 * LocationChanged, while the provider and status callbacks become the other three events.
 * RequestUpdates records whether this object is registered with the LocationManager, so OnDestroy
 * removes the registration only when one was made.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    public class LocationService : Service, ILocationListener
    {
        private IBinder binder;
        /// <summary>
        /// This is obtained from the application context when the object is built, so it is ready
        /// before OnCreate runs.
        /// </summary>
        protected LocationManager locationManager = Application.Context.GetSystemService(Context.LocationService) as LocationManager;

        public event EventHandler<LocationChangedEventArgs> LocationChanged;
        public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled;
        public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled;
        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// It starts false, is set true only after RequestLocationUpdates, and is set back to false
        /// by StopLocationUpdates.
        /// </summary>
        public bool RequestUpdates { get; set; }

        public LocationService()
        {
            RequestUpdates = false;
        }

        public override void OnCreate()
        {
            base.OnCreate();
        }

        public override void OnDestroy()
        {
            if (RequestUpdates)
            {
                StopLocationUpdates();
            }
		
            base.OnDestroy();
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Sticky asks the system to recreate the service after it is killed, passing a null
            // intent; nothing here reads the intent.
            return StartCommandResult.Sticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            // A new binder wrapping this service is made on each OnBind call and kept in binder.
            binder = new LocationServiceBinder(this);

            return binder;
        }

        public void ResetEvents()
        {
            // Dropping every subscriber at once means callbacks still arriving from the
            // LocationManager raise nothing.
            LocationChanged = null;
            ProviderDisabled = null;
            ProviderEnabled = null;
            StatusChanged = null;
        }

        public void StartLocationUpdates()
        {
            Criteria locationCriteria = new Criteria();

            locationCriteria.Accuracy = Accuracy.NoRequirement;
            locationCriteria.PowerRequirement = Power.NoRequirement;

            // Only enabled providers are considered, so the result is null when none is on, and then
            // no updates are asked for.
            string locationProvider = locationManager.GetBestProvider(locationCriteria, true);
            if (locationProvider == null)
                return;

            Log.Debug("GarteDor", string.Format("You are about to get location updates via {0}", locationProvider));

            // The interval and distance come from Cache.AppSettings. This object is the listener,
            // so it is also the handle that RemoveUpdates later takes.
            locationManager.RequestLocationUpdates(locationProvider
                                                   , Cache.AppSettings.LocationUpdateInterval
                                                   , Cache.AppSettings.LocationUpdateDistance
                                                   , this);

            RequestUpdates = true;
        }

        public void StopLocationUpdates()
        {
            locationManager.RemoveUpdates(this);
            RequestUpdates = false;
        }

        public void OnLocationChanged(Location location)
        {
            //Handle singleton last known location
            if (location != null)
            {
                // The singleton is updated before subscribers run, so a handler that reads it sees
                // this fix. A null location skips this step but still raises LocationChanged with
                // null.
                SingletonLastKnownLocation.Instance.SetLocation(location.Latitude, location.Longitude, location.Accuracy, location.Speed, location.Time);
            }

            if (LocationChanged != null)
            {
                LocationChanged(this, new LocationChangedEventArgs(location));
            }
        }

        public void OnProviderDisabled(string provider)
        {
            if (ProviderDisabled != null)
            {
                ProviderDisabled(this, new ProviderDisabledEventArgs(provider));
            }
        }

        public void OnProviderEnabled(string provider)
        {
            if (ProviderEnabled != null)
            {
                ProviderEnabled(this, new ProviderEnabledEventArgs(provider));
            }
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new StatusChangedEventArgs(provider, status, extras));
            }
        }

        void StartServiceInForeground(int p_res_icon_id)
        {
            // Tapping the notification opens InvalidSessionActivity. StartForeground ties the
            // notification to id 64 and marks the service as foreground.
            Notification notification = new Notification(p_res_icon_id, "Gartedor");

            var pendingIntent = PendingIntent.GetActivity(this, 0, new Intent(this, typeof(InvalidSessionActivity)), 0);
            notification.SetLatestEventInfo(this, "Gartedor", "Location service is running in the foreground", pendingIntent);

            this.StartForeground(64, notification);
        }

        void SendNotification(int p_res_icon_id)
        {
            // Posts a notification with id 0 whose tap also opens InvalidSessionActivity; a later
            // Notify with the same id replaces it.
            NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            
            Notification notification = new Notification(p_res_icon_id, "Message from location service");

            var pendingIntent = PendingIntent.GetActivity(this, 0, new Intent(this, typeof(InvalidSessionActivity)), 0);
            notification.SetLatestEventInfo(this, "Location service Notification", "Message from Location service", pendingIntent);

            notificationManager.Notify(0, notification);
        }
    }
}
