/*
 * Runs MultipleCallStatusService on the AppSettings interval and wraps its Intent as a service
 * PendingIntent.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static GarteDor.Core.Model.Cache;
using GarteDor.Droid.Common.Services;

namespace GarteDor.Droid.BaseClient.Managers
{
    internal class MultipleCallStatusCheckAlarm : BaseAlarm
    {
        public MultipleCallStatusCheckAlarm() : base(typeof(MultipleCallStatusService), AppSettings.IntervalMultipleCallsStatus)
        {}

        protected override PendingIntent getPendingIntent(Context p_context, Intent p_intent)
        {
            // A fixed request code of 0 yields the same PendingIntent on each call, so scheduling
            // again replaces the earlier alarm instead of adding one.
            return PendingIntent.GetService(p_context, 0, p_intent, PendingIntentFlags.UpdateCurrent);
        }
    }
}
