/*
 * Collects a description of an object lost during a reservation and sends it to the server. The
 * send button checks the text, swaps the form for a progress view and starts a RegisterLostObject
 * request keyed by the stored session UID and the reservation UID. OnRegisterLostObjectComplete
 * later swaps the form back on the UI thread and acts on the response status. The caller's
 * callback hears only about a successful registration, and receives the finished task.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using Android.Views;
using GarteDor.Droid.Common.Utility;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class LostObjectsDialog : BaseDialog
    {
        Activity activity;
        View loadingArea, mainArea;
        Action<Task<RegisterLostObjectResponse>> callback;
        Guid reservationUID;

        public LostObjectsDialog(Context p_context, Guid p_reservation_uid, Action<Task<RegisterLostObjectResponse>> p_callback) :
            base(p_context, Resource.Layout.dialog_lost_objects)
        {
            callback = p_callback;
            // The context must be an Activity, or this cast throws in the constructor. The
            // activity is kept for posting completion work to its UI thread and for hiding the
            // keyboard.
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }

        public LostObjectsDialog(Context p_context, string p_reservation_uid, Action<Task<RegisterLostObjectResponse>> p_callback) :
            base(p_context, Resource.Layout.dialog_lost_objects)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            // A string that is not a valid GUID makes the constructor throw before the dialog
            // exists.
            reservationUID = new Guid(p_reservation_uid);
        }

        public LostObjectsDialog(Context p_context, int p_theme, Guid p_reservation_uid, Action<Task<RegisterLostObjectResponse>> p_callback) :
            base(p_context, p_theme, Resource.Layout.dialog_lost_objects)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }

        public LostObjectsDialog(Context p_context, int p_theme, string p_reservation_uid, Action<Task<RegisterLostObjectResponse>> p_callback) :
            base(p_context, p_theme, Resource.Layout.dialog_lost_objects)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            reservationUID = new Guid(p_reservation_uid);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.dlg_title_lost_object);

            base.OnCreate(savedInstanceState);

            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                registerLostObject();
            };

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            var txt = FindViewById<TextInputEditText>(Resource.Id.txt);

            txt.RequestFocus();
            if (txt.HasFocus)
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            }
        }

        /// <summary>
        /// Returns true when the request was started and false when the text was empty or the start
        /// failed. The result says nothing about whether the server accepted the report.
        /// </summary>
        bool registerLostObject()
        {
            string text = FindViewById<TextInputEditText>(Resource.Id.txt).Text.Trim();

            // Blank input stops here with an error on the input layout, and no request is made.
            if (text.Length == 0)
            {
                var til = FindViewById<TextInputLayout>(Resource.Id.til);
                til.ErrorEnabled = true;
                til.Error = Context.GetString(Resource.String.err_field_required);

                return false;
            }
            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);
            try
            {
                var prefs = new BasePreferences(Context);
                // A stored session UID that is not a valid GUID throws here and lands in the
                // catch, as does a failure to start the request. The keyboard is hidden only once
                // the request is on its way.
                new RegisterLostObject(new Guid(prefs.GetSessionUID()), reservationUID, Locale.Default.Language, text).Start(null, OnRegisterLostObjectComplete);

                MainModule.HideKeyboard(activity);

                return true;
            }
            catch
            {
                // Restores the form when the request could not even be started, and says nothing
                // was sent.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_invalid_operation), ToastLength.Short).Show();
            }
            return false;
        }

        void OnRegisterLostObjectComplete(Task<RegisterLostObjectResponse> p_task)
        {
            // All view and toast work below is posted to the activity's UI thread because it
            // touches the dialog's views.
            activity.RunOnUiThread(delegate
            {
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                // The form is restored in every outcome. IsFaulted is tested before Result, so
                // reading Result does not rethrow a failed task's exception. In these cases the
                // dialog stays open, so the user can send again.
                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }

                var response = p_task.Result;

                switch (response.Status)
                {
                    // An expired session goes to ProcessInvalidSession, and this dialog is not
                    // dismissed here. Statuses other than the three listed are ignored.
                    case EnumRegisterLostObject.SessionExpired:
                        MainModule.ProcessInvalidSession(activity, response.Message);
                        break;
                    case EnumRegisterLostObject.OK:
                        Toast.MakeText(Context, response.Message, ToastLength.Short).Show();
                        // Only OK reaches the callback; Error shows the server message and closes
                        // without calling it.
                        callback?.Invoke(p_task);
                        Dismiss();
                        break;
                    case EnumRegisterLostObject.Error:
                        Toast.MakeText(Context, response.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;
                }
            });
        }
    }
}
