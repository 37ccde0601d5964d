/*
 * Hands a bound client the LocationService instance that created it, through Service; IsBound is a
 * flag that callers may set.
 */
using Android.OS;

namespace GarteDor.Droid.Common.Services
{
    public class LocationServiceBinder : Binder
    {
        protected LocationService service;

        public LocationService Service { get { return service; } }

        public bool IsBound { get; set; }

        public LocationServiceBinder(LocationService service)
        {
            this.service = service;
        }
    }
}
