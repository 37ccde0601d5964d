/*
 * Checks the status of one reservation on the IntentService worker thread and reports it through
 * SingleCallStatusReceiver broadcasts. A start broadcast goes out when the
 * ShowProgressOnCheckCallStatus setting is 1, and a completion broadcast always follows.
 */
using Android.App;
using Android.Content;

using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "GarteDor.Droid.Service.SingleCallStatus" })]
    public class SingleCallStatusService : IntentService
    {
        public SingleCallStatusService() : base("SingleCallStatusService")
        {
        }

        protected override void OnHandleIntent(Intent p_intent)
        {
            string ruid = p_intent.Extras.GetString("ruid");

            handle(ruid);
        }

        private void handle(string p_reservation_uid)
        {
            //Indicate the start of the call
            if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
            {
                SingleCallStatusReceiver.BroadcastForStart(this);
            }

            // The session UID comes from the same preferences that GetSessionService writes with
            // setSessionUID. A null response leaves stored call statuses untouched, and a non-null
            // one is passed as a one-element array to Operations.UpdateCallsStatus.
            GetCallStatusResponse l_response = new SingleCallStatus(new BasePreferences(this).GetSessionUID(), p_reservation_uid, Java.Util.Locale.Default.Language).Start(null);
            if (l_response != null)
            {
                Operations.UpdateCallsStatus(new GetCallStatusResponse[] { l_response });
            }

            // The answer goes out whole, as JSON, for the status screen; null tells it the request failed.
            SingleCallStatusReceiver.BroadcastForComplete(this, l_response == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(l_response));
        }
    }
}
