/*
 * Collects an email address in a dialog and asks the backend, through EmailTermsOfUse, to send the
 * terms of use to that address. The send button or the keyboard's Send action validates the
 * address. It then crossfades the form to a progress view and starts the request with the stored
 * session id and the device language. The completion handler passes the outcome to the caller's
 * callback. Then, on the activity's UI thread, it restores the form and acts on the returned
 * status.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using Java.Util;
using System;
using System.Threading.Tasks;
using static Android.Widget.TextView;

namespace GarteDor.Droid.Common.Dialogs
{
    public class EmailDialog : BaseDialog
    {
        private Activity activity;

        private View loadingArea;
        private View mainArea;

        /// <summary>
        /// Receives the raw request task, so a caller must check IsFaulted and Result itself. It
        /// may be null, and the dialog still works without it.
        /// </summary>
        private Action<Task<EmailTermsOfUseResponse>> callback;

        public EmailDialog(Context p_context,Action<Task<EmailTermsOfUseResponse>> p_callback) : base(p_context, Resource.Layout.dialog_email)
        {
            callback = p_callback;
            // The cast throws InvalidCastException when the context is not an Activity, so the
            // dialog can only be created from one.
            activity = (Activity)p_context;
        }

        public EmailDialog(Context p_context, int p_theme, Action<Task<EmailTermsOfUseResponse>> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_email)
        {
            callback = p_callback;
            activity = (Activity)p_context;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {            
            base.OnCreate(savedInstanceState);

            // These two views are swapped by crossfades: mainArea holds the form and loadingArea
            // the progress indicator shown while a request runs.
            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                sendEmail();                
            };

            // Only the IME Send action is handled. e.Handled takes sendEmail's result, so when
            // validation fails the action stays unhandled.
            FindViewById<EditText>(Resource.Id.txt).EditorAction += delegate (object sender, EditorActionEventArgs e) {
                if(e.ActionId == ImeAction.Send)
                {
                    e.Handled = sendEmail();
                }
            };

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };
        }

        private bool sendEmail()
        {
            TextInputLayout til = FindViewById<TextInputLayout>(Resource.Id.til);
            String email = FindViewById<EditText>(Resource.Id.txt).Text;
            // An invalid address shows an inline error on the input layout and starts no request,
            // leaving the form visible.
            if (!MainModule.IsEmailValid(email))
            {
                til.ErrorEnabled = true;
                til.Error = Context.Resources.GetString(Resource.String.invalid_email);

                return false;
            }

            // The form is hidden before the request starts, and each failure path below or in the
            // completion handler crossfades back to it.
            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);
            try
            {
                BasePreferences pref = new BasePreferences(Context);
                String sessionUid = pref.GetSessionUID();

                // The outcome is delivered as a Task to OnEmailTermsOfUseComplete.
                new EmailTermsOfUse(sessionUid, email, Locale.Default.Language).Start(null, OnEmailTermsOfUseComplete);

                MainModule.HideKeyboard(activity);

                return true;
            }
            catch
            {
                // An exception thrown while reading preferences or starting the request restores
                // the form and shows a generic inline error instead of propagating.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                til.ErrorEnabled = true;
                til.Error = Context.Resources.GetString(Resource.String.err_invalid_operation);

                return false;
            }
        }

        private void OnEmailTermsOfUseComplete(Task<EmailTermsOfUseResponse> p_task)
        {
            // The caller learns the outcome first, whatever it is.
            callback?.Invoke(p_task);

            // All view changes are posted to the activity's UI thread, because the thread that
            // runs this completion is not controlled here.
            activity.RunOnUiThread(delegate () { 
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);

                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }

                var result = p_task.Result;
                switch (result.Status)
                {
                    // A session problem goes to shared handling with the server's message, and the
                    // dialog is not dismissed here.
                    case EnumEmailTermsOfUseStatus.InvalidSession:
                        MainModule.ProcessInvalidSession(activity, result.Message);
                        break;

                    // Error and success behave the same: both toast the server's message and close
                    // the dialog, while the callback above has already carried the outcome.
                    case EnumEmailTermsOfUseStatus.ErrorMessage:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;

                    case EnumEmailTermsOfUseStatus.OK:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;
                }
            });
        }
    }
}
