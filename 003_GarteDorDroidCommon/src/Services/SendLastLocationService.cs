/*
 * Passes a location from the intent, together with the session id and source extras, to the
 * SendLastLocation business call on the IntentService worker thread.
 */
using Android.App;
using Android.Content;
using Android.Locations;

using GarteDor.Core.Business;
using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    public class SendLastLocationService : IntentService
    {
        public SendLastLocationService() : base("LastLocationService")
        {
        }

        protected override void OnHandleIntent(Intent p_intent)
        {
            // sid and src are null if absent and are passed on as they are.
            string session_uid = p_intent.Extras.GetString("sid");

            // loc must hold a Location parcelable; anything else becomes null through as, and the
            // intent is then dropped without a call.
            Location location = p_intent.Extras.GetParcelable("loc") as Location;
            string source = p_intent.Extras.GetString("src");

            if (location != null)
            {
                handle(session_uid, location, source);
            }
        }

        private void handle(string p_session_uid, Location p_location, string source)
        {
            // GpsLocation takes accuracy before speed, the same order as SetLocation.
            GpsLocation loc = new GpsLocation(p_location.Latitude, p_location.Longitude, p_location.Accuracy, p_location.Speed, p_location.Time);

            new SendLastLocation(p_session_uid, source, loc).Start();
        }
    }
}
