/*
 * Runs the Countries business call on the IntentService worker thread and broadcasts its result,
 * cast to int, as the status extra of CountriesCompleted, which MyServiceListenerReceiver passes
 * to its countries callback.
 */
using Android.App;
using Android.Content;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    public class GetCountriesService : IntentService
    {
        public GetCountriesService()
            : base("GetCountriesService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            GetCountries();
        }

        public void GetCountries()
        {
            Countries countries = new Countries();
            var result = countries.Start();

            Intent intent = new Intent(MyServiceListenerReceiver.ReceiverAction_CountriesCompleted);
            intent.PutExtra("status", (int)result);
            SendBroadcast(intent);

            //Result handler on receiver
        }
    }
}
