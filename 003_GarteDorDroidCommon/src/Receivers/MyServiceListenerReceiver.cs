/*
 * Turns broadcasts from the background services into calls on callbacks that a screen sets through
 * the Register methods. OnReceive picks a branch by intent action, and for completion actions it
 * reads the int extra status, which is -1 when absent, before calling the stored callback. A
 * branch whose callback is null does nothing. ApplicationData broadcasts carry a second int extra,
 * action, that chooses between the site check result and the application data result. Each
 * callback slot holds one delegate, so registering again replaces the earlier one.
 */
using System;
using Android.App;
using Android.Content;

namespace GarteDor.Droid.Common.Receivers
{
    [IntentFilter(new[] { ReceiverAction_ApplicationData, ReceiverAction_CustomerServiceUrlCompleted, ReceiverAction_CountriesCompleted })]
    [BroadcastReceiver(Exported = false)]
    public class MyServiceListenerReceiver : BroadcastReceiver
    {
        // These numeric values are what senders put in the action extra: Check is 0 and
        // ApplicationData is 1.
        public enum EnumReceiverActionExtra_ApplicationData { Check, ApplicationData }
        
        public const string ReceiverAction_ApplicationDataStart = "GarteDor.MyServiceListenerReceiver.ApplicationDataStart";
        public const string ReceiverAction_ApplicationData = "GarteDor.MyServiceListenerReceiver.ApplicationData";
        public const string ReceiverAction_CustomerServiceUrlCompleted = "GarteDor.MyServiceListenerReceiver.CustomerServiceUrlCompleted";
        public const string ReceiverAction_CountriesCompleted = "GarteDor.MyServiceListenerReceiver.CountriesCompleted";

        // There is one slot per action; while a slot is null, the matching broadcast is received
        // and dropped.
        private Action AppDataStartCallback;
        private Action<int> AppDataCompletedCallback;
        private Action<int, string> CheckAppCompletedCallback;
        private Action<int> ServiceUrlCompletedCallback;
        private Action<int> CountriesCompletedCallback;

        public override void OnReceive(Context context, Intent intent)
        {
            string action = intent.Action;

            if(action == ReceiverAction_ApplicationDataStart)
            {
                if(AppDataStartCallback != null)
                {
                    AppDataStartCallback();
                }
            }
            else if (action == ReceiverAction_ApplicationData)
            {
                // A missing action extra gives -1, which matches no case, so the broadcast is
                // ignored.
                int action_intent = intent.GetIntExtra("action", -1);

                switch (action_intent)
                {
                    //Site check
                    case (int)EnumReceiverActionExtra_ApplicationData.Check:

                        if (CheckAppCompletedCallback != null)
                        {
                            // Extras are read only when a callback is set; msg is null if the
                            // sender left it out.
                            int status = intent.GetIntExtra("status", -1);
                            string message = intent.GetStringExtra("msg");

                            CheckAppCompletedCallback(status, message);
                        }

                        break;

                    //Application data (car classes)
                    case (int)EnumReceiverActionExtra_ApplicationData.ApplicationData:

                        if (AppDataCompletedCallback != null)
                        {
                            int status = intent.GetIntExtra("status", -1);                            
                            AppDataCompletedCallback(status);
                        }

                        break;
                }
            }
            else if (action == ReceiverAction_CustomerServiceUrlCompleted)
            {
                if (ServiceUrlCompletedCallback != null)
                {
                    // Status is the int that ServiceUrlService and GetCountriesService cast from
                    // their result; -1 means the extra was not sent.
                    int status = intent.GetIntExtra("status", -1);

                    ServiceUrlCompletedCallback(status);
                }
            }
            else if (action == ReceiverAction_CountriesCompleted)
            {
                if (CountriesCompletedCallback != null)
                {
                    int status = intent.GetIntExtra("status", -1);
                    CountriesCompletedCallback(status);
                }
            }
        }

       // Setting a callback replaces the one stored before it, and passing null turns that action
       // off.
       public void RegisterApplicationDataStartCallback(Action p_callback)
        {
            AppDataStartCallback = p_callback;
        }

        public void RegisterForAppDataCompletedCallback(Action<int> p_callback)
        {
            AppDataCompletedCallback = p_callback;
        }

        public void RegisterForCheckAppCompletedCallback(Action<int, string> p_callback)
        {
            CheckAppCompletedCallback = p_callback;
        }

        public void RegisterForServiceUrlCompletedCallback(Action<int> p_callback)
        {
            ServiceUrlCompletedCallback = p_callback;
        }

        public void RegisterForGetCountriesCompletedCallback(Action<int> p_callback)
        {
            CountriesCompletedCallback = p_callback;
        }

        // Nulls the four completion callbacks, so later completion broadcasts reach no listener.
        public void UnRegisterAllCallbacks()
        {
            AppDataCompletedCallback = null;
            CheckAppCompletedCallback = null;
            ServiceUrlCompletedCallback = null;
            CountriesCompletedCallback = null;
        }
    }
}
