/*
 * An IntentService reached by its action filter or by an explicit intent. Each queued intent is
 * passed in turn to OnHandleIntent on one worker thread, which calls handle, and the service stops
 * once the queue is empty.
 */
using Android.App;
using Android.Content;

using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "GarteDor.Droid.Service.MultipleCallStatus" })]
    public class MultipleCallStatusService : IntentService
    {
        public MultipleCallStatusService() : base("MultipleCallStatusService")
        {
        }

        protected override void OnHandleIntent(Intent p_intent)
        {
            handle();
        }

        private void handle()
        {
        }
    }
}
