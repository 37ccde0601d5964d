/*
 * Signals the start and end of a status check for all calls through one broadcast action.
 * BroadcastForStart and BroadcastForComplete send that action with the boolean extra csc set to
 * false or true. OnReceive turns csc false into OnStartCallback and csc true into
 * OnCompletedCallback. The class has no IntentFilter attribute, so an instance hears these
 * broadcasts only when it is registered with a matching filter.
 */
using System;
using Android.Content;

namespace GarteDor.Droid.Common.Receivers
{
    [BroadcastReceiver(Exported = false)]
    class MultipleCallStatusReceiver : BroadcastReceiver
    {
        public const string ReceiverAction_GetAllCallsStatus = "GarteDor.ReceiverAction.GetAllCallsStatus";

        public Action OnCompletedCallback;
        public Action OnStartCallback;

        public override void OnReceive(Context p_context, Intent p_intent)
        {
            string action = p_intent.Action;

            if (action == ReceiverAction_GetAllCallsStatus)
            {
                processAllCallsStatusAction(p_intent);
            }
        }

        private void processAllCallsStatusAction(Intent p_intent)
        {
            // Both helpers always put csc, so Extras is present on their broadcasts; a missing csc
            // reads as false and counts as a start.
            if (p_intent.Extras.GetBoolean("csc"))
            {
                if (OnCompletedCallback != null)
                {
                    OnCompletedCallback();
                }
            }
            else
            {
                if (OnStartCallback != null)
                {
                    OnStartCallback();
                }
            }
        }

        public static void BroadcastForStart(Context p_context)
        {
            Intent intent = new Intent(MultipleCallStatusReceiver.ReceiverAction_GetAllCallsStatus);
            intent.PutExtra("csc", false);
            p_context.SendBroadcast(intent);
        }

        public static void BroadcastForComplete(Context p_context)
        {
            Intent intent = new Intent(MultipleCallStatusReceiver.ReceiverAction_GetAllCallsStatus);
            intent.PutExtra("csc", true);
            p_context.SendBroadcast(intent);
        }
    }
}
