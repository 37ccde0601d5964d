/*
 * Shares a reservation's trip with a phone number the user types in. The share button requires a
 * non-blank number, crossfades to the progress view and starts a ShareTrip request with the stored
 * session UID. OnShareTripComplete restores the form on the UI thread and reacts to the response
 * status. Nothing is reported back to the caller; outcomes show only as toasts and dismissal.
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
    public class ShareTripDialog : BaseDialog
    {
        Activity activity;
        View loadingArea, mainArea;
        Guid reservationUID;

        public ShareTripDialog(Context p_context, Guid p_reservation_uid) :
            base(p_context, Resource.Layout.dialog_share_trip)
        {
            // The context must be an Activity or the cast throws. The activity is used for
            // UI-thread posting and hiding the keyboard.
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }
        public ShareTripDialog(Context p_context, string p_reservation_uid) :
            base(p_context, Resource.Layout.dialog_share_trip)
        {
            activity = (Activity)p_context;
            // An invalid GUID string makes the constructor throw.
            reservationUID = new Guid(p_reservation_uid);
        }

        public ShareTripDialog(Context p_context, int p_theme, Guid p_reservation_uid) :
            base(p_context, p_theme, Resource.Layout.dialog_share_trip)
        {
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }
        public ShareTripDialog(Context p_context, int p_theme, string p_reservation_uid) :
            base(p_context, p_theme, Resource.Layout.dialog_share_trip)
        {
            activity = (Activity)p_context;
            reservationUID = new Guid(p_reservation_uid);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.dlg_title_share_trip);

            base.OnCreate(savedInstanceState);

            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_share).Click += delegate
            {
                shareTrip();
            };

            FindViewById(Resource.Id.btn_close).Click += delegate
            {
                Dismiss();
            };

            var txt = FindViewById<TextInputEditText>(Resource.Id.txt_phone);

            txt.RequestFocus();
            if (txt.HasFocus)
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            }
        }

        /// <summary>
        /// True means only that the request was started, not that the trip was shared.
        /// </summary>
        bool shareTrip()
        {
            string phone = FindViewById<TextInputEditText>(Resource.Id.txt_phone).Text.Trim();

            // Only emptiness after trimming is checked; no format check is made on the number
            // here.
            if (phone.Length == 0)
            {
                var til = FindViewById<TextInputLayout>(Resource.Id.til);
                til.ErrorEnabled = true;
                til.Error = Context.Resources.GetString(Resource.String.err_required);

                return false;
            }

            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);
            try
            {
                var prefs = new BasePreferences(Context);
                // Arguments go phone then language, the reverse of where RegisterLostObject takes
                // its text. An unparsable session UID or a failed start falls into the catch
                // below.
                new ShareTrip(new Guid(prefs.GetSessionUID()), reservationUID, phone, Locale.Default.Language).Start(null, OnShareTripComplete);

                MainModule.HideKeyboard(activity);

                return true;
            }
            catch
            {
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_invalid_operation), ToastLength.Short).Show();
            }
            return false;
        }

        void OnShareTripComplete(Task<ShareTripResponse> p_task)
        {
            activity.RunOnUiThread(delegate
            {
                // The form is restored first in every outcome. A missing or faulted task keeps the
                // dialog open with a generic error.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }

                var response = p_task.Result;

                switch (response.Status)
                {
                    // An expired session is passed to ProcessInvalidSession without dismissing
                    // here. Unlisted statuses do nothing.
                    case EnumShareTripStatus.SessionExpired:
                        MainModule.ProcessInvalidSession(activity, response.Message);
                        break;
                    // OK and Error are handled alike: the server's message is shown and the dialog
                    // closes.
                    case EnumShareTripStatus.OK:
                        Toast.MakeText(Context, response.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;
                    case EnumShareTripStatus.Error:
                        Toast.MakeText(Context, response.Message, ToastLength.Short).Show();
                        Dismiss();
                        break;
                }
            });
        }
    }
}
