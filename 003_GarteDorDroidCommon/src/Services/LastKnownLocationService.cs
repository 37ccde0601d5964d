/*
 * Reads the most recent fix the system already holds, without asking for new updates, and copies
 * it into SingletonLastKnownLocation on the IntentService worker thread.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Util;

using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    public class LastKnownLocationService : IntentService
    {
        public LastKnownLocationService() : base("LastKnownLocationService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            loadLastKnownLocation();
        }

        private void loadLastKnownLocation()
        {
            Criteria locationCriteria = new Criteria();

            // Coarse accuracy and no power limit keep the criteria loose. Passing true to
            // GetBestProvider limits the choice to enabled providers, so it returns null when none
            // is on, and then nothing is read.
            locationCriteria.Accuracy = Accuracy.Coarse;
            locationCriteria.PowerRequirement = Power.NoRequirement;

            LocationManager locationManager = GetSystemService(Context.LocationService) as LocationManager;

            string locationProvider = locationManager.GetBestProvider(locationCriteria, true);

            if (locationProvider != null)
            {
                Log.Debug("GarteDor", string.Format("You are about to get location updates via {0}", locationProvider));

                //Then get the latest known location
                Location lastKnownLocation = locationManager.GetLastKnownLocation(locationProvider);

                //If there is a last know location then save it
                if (lastKnownLocation != null)
                {
                    // The arguments go latitude, longitude, accuracy, speed, time, the order
                    // SetLocation takes. A null fix skips this call and leaves the singleton's
                    // earlier value in place.
                    SingletonLastKnownLocation.Instance.SetLocation(lastKnownLocation.Latitude, lastKnownLocation.Longitude, lastKnownLocation.Accuracy, lastKnownLocation.Speed, lastKnownLocation.Time);
                }
            }
        }
    }
}
