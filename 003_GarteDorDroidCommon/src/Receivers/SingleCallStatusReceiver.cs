/*
 * Reports the start and end of a status check for one call through a single broadcast action.
 * BroadcastForStart sends csc false, and BroadcastForComplete sends csc true together with the
 * result string in call_status_val. OnReceive routes the first to OnStartCallback and the second
 * to OnCompletedCallback with that string. With no IntentFilter attribute, an instance hears these
 * broadcasts only when it is registered with a matching filter.
 */
using System;
using Android.Content;

using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Receivers
{
    [BroadcastReceiver(Exported = false)]
    class SingleCallStatusReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Senders and this receiver both use this constant, so this exact string is what ties them
        /// together.
        /// </summary>
        public const string ReceiverAction_GetSingleCallStatus = "GarteDor.ReceiverAction.GetSignleCallStatus";

        public Action<string> OnCompletedCallback;
        public Action OnStartCallback;

        public override void OnReceive(Context p_context, Intent p_intent)
        {
            string action = p_intent.Action;

            if (action == ReceiverAction_GetSingleCallStatus)
            {
                processSingleCallStatusAction(p_intent);
            }
        }

        private void processSingleCallStatusAction(Intent p_intent)
        {
            if (p_intent.Extras.GetBoolean("csc") == true)
            {
                if(OnCompletedCallback != null)
                {
                    // This may be null, because SingleCallStatusService sends null when its
                    // request got no response.
                    string message = p_intent.GetStringExtra("call_status_val");

                    OnCompletedCallback(message);
                }                
            }
            else
            {
                if(OnStartCallback != null)
                {
                    OnStartCallback();
                }                
            }
        }

        public static void BroadcastForStart(Context p_context)
        {
            Intent intent = new Intent(SingleCallStatusReceiver.ReceiverAction_GetSingleCallStatus);
            intent.PutExtra("csc", false);
            p_context.SendBroadcast(intent);
        }

        public static void BroadcastForComplete(Context p_context, string p_message)
        {
            Intent intent = new Intent(SingleCallStatusReceiver.ReceiverAction_GetSingleCallStatus);
            intent.PutExtra("call_status_val", p_message);
            intent.PutExtra("csc", true);
            p_context.SendBroadcast(intent);
        }
    }
}
