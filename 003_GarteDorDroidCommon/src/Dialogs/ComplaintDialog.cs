/*
 * Collects a complaint text for one reservation and sends it with RegisterComplaint, using the
 * session id stored in preferences and the device language. A text that is empty after trimming
 * marks the input layout with a required-field error instead of sending. While the request runs,
 * the form is crossfaded to a progress view. The completion handler crossfades back on the UI
 * thread and shows the reply message as a toast; on success it also passes the task to the
 * caller's callback and closes the dialog.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using Android.App;
using GarteDor.Droid.Common;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class ComplaintDialog : BaseDialog
    {
        /// <summary>
        /// Used to post the reply handling to the UI thread, to hide the keyboard and to handle an
        /// invalid session.
        /// </summary>
        private Activity activity;

        private View loadingArea;

        private View mainArea;

        private Action<Task<RegisterComplaintResponse>> callback;

        private Guid reservationUID;

        /// <summary>
        /// The cast throws if the context is not an Activity.
        /// </summary>
        public ComplaintDialog(Context p_context, Guid p_reservation_uid, Action<Task<RegisterComplaintResponse>> p_callback) : base(p_context, Resource.Layout.dialog_complaint)
        {
            this.callback = p_callback;
            this.activity = (Activity)p_context;
            this.reservationUID = p_reservation_uid;
        }

        /// <summary>
        /// new Guid throws a FormatException for text that is not a GUID, so a bad id fails here,
        /// at construction.
        /// </summary>
        public ComplaintDialog(Context p_context, string p_reservation_uid, Action<Task<RegisterComplaintResponse>> p_callback) : base(p_context, Resource.Layout.dialog_complaint)
        {
            this.callback = p_callback;
            this.activity = (Activity)p_context;
            this.reservationUID = new Guid(p_reservation_uid);
        }

        public ComplaintDialog(Context p_context, int p_theme, Guid p_reservation_uid, Action<Task<RegisterComplaintResponse>> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_complaint)
        {
            this.callback = p_callback;
            this.activity = (Activity)p_context;
            this.reservationUID = p_reservation_uid;
        }

        public ComplaintDialog(Context p_context, int p_theme, string p_reservation_uid, Action<Task<RegisterComplaintResponse>> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_complaint)
        {
            this.callback = p_callback;
            this.activity = (Activity)p_context;
            this.reservationUID = new Guid(p_reservation_uid);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.SetTitle(Resource.String.dlg_title_complaint);
            base.OnCreate(savedInstanceState);

            // Looked up after base.OnCreate has inflated the layout; SetupUI has already run by
            // then but does not use these views.
            loadingArea = this.FindViewById(Resource.Id.progress);
            mainArea = this.FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                registerComplaint();
            };

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            // The soft keyboard is forced open only when the text field actually took focus.
            View v = FindViewById<TextInputEditText>(Resource.Id.txt);
            v.RequestFocus();
            if (v.HasFocus)
                Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        /// <summary>
        /// Returns whether a request was started.
        /// </summary>
        private bool registerComplaint()
        {
            // Trimmed so that input made only of whitespace counts as empty.
            var body = FindViewById<TextInputEditText>(Resource.Id.txt).Text.Trim();
            if (body.Length == 0)
            {
                var layout = FindViewById<TextInputLayout>(Resource.Id.til);
                layout.ErrorEnabled = true;
                layout.Error = Context.GetString(Resource.String.err_field_required);
                return false;
            }

            // The catch below reverses this crossfade when the request cannot be started.
            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);

            try
            {
                var prefs = new BasePreferences(Context);
                // Parsing the session id throws if it is not a GUID; the catch below restores the
                // form and says nothing was sent.
                new RegisterComplaint(new Guid(prefs.GetSessionUID()), reservationUID, Java.Util.Locale.Default.Language, body).Start(null, OnRegisterComplaintComplete);
                // The keyboard is hidden only once the request has started.
                MainModule.HideKeyboard(activity);
                return true;
            }
            catch
            {
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_invalid_operation), ToastLength.Short).Show();
                return false;
            }
        }

        private void OnRegisterComplaintComplete(Task<RegisterComplaintResponse> p_task)
        {
            // All reply handling, including the toasts and Dismiss, is posted to the UI thread.
            activity.RunOnUiThread(() =>
            {
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);

                // A null or faulted task, or a null reply, shows the internal-error toast and
                // leaves the dialog open, so the text can be sent again.
                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(this.Context, this.Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }

                var result = p_task.Result;
                switch (result.Status)
                {
                    // Only success reaches the caller's callback. Failed shows the message and
                    // closes without calling it, and InvalidSession leaves the dialog open while
                    // MainModule handles the session.
                    case EnumRegisterComplaint.Succeeded:
                        Toast.MakeText(this.Context, result.Message, ToastLength.Short).Show();
                        callback?.Invoke(p_task);
                        Dismiss();
                        break;
                    case EnumRegisterComplaint.Failed:
                        Toast.MakeText(this.Context, result.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;
                    case EnumRegisterComplaint.InvalidSession:
                        MainModule.ProcessInvalidSession(activity, result.Message);
                        break;
                }
            });
        }
    }
}
