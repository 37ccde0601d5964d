/*
 * Shows a free-text feedback form for one service id, with its title, description, hint and
 * default text supplied by the server. OnCreate requests those labels through FeedbackService with
 * the stored session id and device language. OnGetLabelsComplete then fills in the form, or closes
 * the dialog on an error. Sending trims the text, rejects empty input inline, crossfades to the
 * progress view and posts the text with SendFeedback. OnSendFeedbackComplete restores the form and
 * closes the dialog on success.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using Java.Util;
using System;
using System.Threading.Tasks;

namespace GarteDor.Droid.Common.Dialogs
{ 
    public class FeedbackDialog : BaseDialog
    {
        private Activity activity;

        private View loadingArea;
        private View mainArea;

        /// <summary>
        /// Identifies the feedback form; it is sent with both the label request and the feedback
        /// itself.
        /// </summary>
        private int serviceId;

        public FeedbackDialog(Context p_context, int p_service_id) : base(p_context, Resource.Layout.dialog_feedback)
        {
            // The cast throws InvalidCastException unless the context is an Activity, which is
            // used for preferences, UI-thread dispatch, hiding the keyboard and session handling.
            activity = (Activity)p_context;
            serviceId = p_service_id;
            
        }

        public FeedbackDialog(Context p_context, int p_theme, int p_service_id) : base(p_context, p_theme, Resource.Layout.dialog_feedback)
        {
            activity = (Activity)p_context;
            serviceId = p_service_id;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);

            BasePreferences pref = new BasePreferences(activity);
            String sessionUid = pref.GetSessionUID();

            // The label request starts as soon as the dialog is created, so the title, hint and
            // text may change after the form first appears.
            new FeedbackService().GetFeedbackLabels(sessionUid, serviceId, Locale.Default.Language, OnGetLabelsComplete);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                sendFeedback();
            };

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };
        }

        private bool sendFeedback()
        {
            // The trimmed text is both checked and sent, so whitespace-only input counts as empty
            // and " ok " is sent as "ok".
            String msg = FindViewById<TextInputEditText>(Resource.Id.txt).Text.Trim();
            if (msg.Length == 0)
            {
                TextInputLayout til = FindViewById<TextInputLayout>(Resource.Id.til);
                til.ErrorEnabled = true;
                til.Error = Context.GetString(Resource.String.err_field_required);
                
                return false;
            }

            // From here until the send completes, the form is hidden behind the progress view.
            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);
            try
            {
                BasePreferences pref = new BasePreferences(Context);
                String sessionUid = pref.GetSessionUID();

                new FeedbackService().SendFeedback(sessionUid, serviceId, msg, Locale.Default.Language, OnSendFeedbackComplete);

                MainModule.HideKeyboard(activity);
                return true;
            }
            catch
            {
                // An exception here only restores the form; the typed text stays so the user can
                // try again.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                return false;
            }
        }

        private void OnGetLabelsComplete(Task<GetFeedbackServiceFormTypeLabelsResponse> p_task)
        {
            // View work from the label callback is posted to the UI thread, because the thread
            // running the completion is not controlled here.
            activity.RunOnUiThread(delegate () {
                // The form is shown again before the status is checked, whatever the result.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);

                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }
                    

                var result = p_task.Result;
                switch (result.Status)
                {
                    // Without usable labels the form is not kept: the message is toasted and the
                    // dialog closes.
                    case EnumGetFeedbackServiceFormTypeLabels.ErrorMessage:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;

                    case EnumGetFeedbackServiceFormTypeLabels.OK:

                        // Each optional label is applied only when it is non-empty; otherwise the
                        // layout's own description visibility, hint and empty text remain.
                        SetTitle(result.Title);
                        if (!String.IsNullOrEmpty(result.Description))
                        {
                            TextView lbl = FindViewById<TextView>(Resource.Id.lbl_description);
                            lbl.Text = result.Description;
                            lbl.Visibility = ViewStates.Visible;
                        }

                        if (!String.IsNullOrEmpty(result.Hint))
                        {
                            TextInputLayout til = FindViewById<TextInputLayout>(Resource.Id.til);
                            til.Hint = result.Hint;
                        }
                        
                        EditText txt = FindViewById<EditText>(Resource.Id.txt);
                        if (!String.IsNullOrEmpty(result.DefaultValue))
                        {
                            txt.Text = result.DefaultValue;
                        }

                        // The soft keyboard is forced visible only if the text field actually took
                        // focus.
                        txt.RequestFocus();
                        if (txt.HasFocus)
                        {
                            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                        }                        
                        break;

                    case EnumGetFeedbackServiceFormTypeLabels.InvalidSession:
                        MainModule.ProcessInvalidSession(activity, result.Message);
                        break;
                }
            });
        }

        private void OnSendFeedbackComplete(Task<SendFeedbackResponse> p_task)
        {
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
                    // An error keeps the dialog open with the typed text, so sending can be
                    // retried.
                    case EnumSendFeedback.ErrorMessage:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();
                        break;

                    case EnumSendFeedback.OK:
                        // Success may come without a message, and then the dialog closes without a
                        // toast.
                        if (!String.IsNullOrEmpty(result.Message))
                            Toast.MakeText(Context, result.Message, ToastLength.Short).Show();                        

                        Dismiss();
                        break;

                    case EnumSendFeedback.InvalidSession:
                        // A session problem goes to shared handling, and the dialog is not
                        // dismissed here.
                        MainModule.ProcessInvalidSession(activity, result.Message);
                        break;
                }
            });
        }
    }
}
