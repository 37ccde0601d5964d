using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static GarteDor.Core.Model.Cache;
using GarteDor.Droid.Common.Services;

namespace GarteDor.Droid.BaseClient.Managers
{
    internal class SingleCallStatusCheckAlarm : BaseAlarm
    {
        private string reservationUID;

        public SingleCallStatusCheckAlarm(string p_reservation_uid) : base(typeof(SingleCallStatusService), AppSettings.IntervalSingleCallStatus)
        {
            reservationUID = p_reservation_uid;
        }

        protected override PendingIntent getPendingIntent(Context p_context, Intent p_intent)
        {
            // Extras are not part of intent matching but the data is, so each reservation gets its
            // own PendingIntent (and alarm) and UpdateCurrent only refreshes its own "ruid".
            p_intent.SetData(Android.Net.Uri.Parse("ruid:" + reservationUID));
            p_intent.PutExtra("ruid", reservationUID);
            return PendingIntent.GetService(p_context, 0, p_intent, PendingIntentFlags.UpdateCurrent);
        }
    }
}
