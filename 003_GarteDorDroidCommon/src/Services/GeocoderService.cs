/*
 * Looks up a postal address on the IntentService worker thread with the platform Geocoder, using
 * fixed coordinates set in code rather than anything from the intent. It formats the first match
 * through MainModule and hands the text, with result code 1, to deliverResultToReceiver.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Java.Util;
using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "GarteDor.Droid.Service.Geocoder" })]
    public class GeocoderService : IntentService
    {
        protected ResultReceiver receiver;

        public GeocoderService()
            : base("GeocoderService")
        {
        }

        protected override void OnHandleIntent(Intent p_intent)
        {
            string address = "";

            try
            {
                Geocoder geocoder = new Geocoder(this, Locale.Default);
                Location location = new Location("");
                location.Latitude = 45.560623;
                location.Longitude = -73.6110825;

                // At most one result is asked for. No match leaves address empty, and any
                // exception from the lookup is swallowed, so failure also yields the empty string.
                Address firstAddressFound = geocoder.GetFromLocation(location.Latitude, location.Longitude, 1).FirstOrDefault();

                if (firstAddressFound != null)
                {                   
                    address = MainModule.CreateFormattedAddressFromAddress(firstAddressFound);
                }
            }
            catch
            {
            }

            deliverResultToReceiver(1, address);
        }

        private void deliverResultToReceiver(int p_result_code, string p_address)
        {
        }
    }
}
