/*
 * Lets the user set a pickup and a drop-off address in two AddressPickerV2 views and, on request,
 * fetches a trip estimate for them. Save checks only the pickup and hands both pickers to the
 * caller's callback. An estimate writes the pickers' addresses and coordinates onto a clone of the
 * current call and starts a CallEstimate request. Its completion handler either shows the reply
 * message, polls again with CallEstimateRetry while the reply is Waiting, or shows an error. While
 * a request is pending, the pickers are disabled and the save and estimate buttons are hidden; the
 * fields sessionUID and estimationRetry carry state from the first request to its retries.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using GarteDor.Droid.Common.Views;
using GarteDor.Droid.Common;
using Cache = GarteDor.Core.Model.Cache;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class AddressPickerDialog : BaseDialog
    {
        /// <summary>
        /// Receives the pickup and drop pickers, in that order, once Save has passed validation.
        /// </summary>
        private Action<AddressPickerV2, AddressPickerV2> callback;

        /// <summary>
        /// Required makes OnCreate validate both pickers at once, and NoNeed hides the drop picker
        /// and keeps the estimate button from being shown; other values change neither.
        /// </summary>
        private EnumServiceNeedDestination NeedDestination;

        /// <summary>
        /// Both pickers are looked up in SetupUI, which runs inside OnCreate, so the public setters
        /// below need the dialog to have been created first.
        /// </summary>
        private AddressPickerV2 pickup;

        private AddressPickerV2 drop;

        /// <summary>
        /// Used to post completion work to the UI thread and to hand an invalid session to
        /// MainModule.
        /// </summary>
        private Activity owner;

        /// <summary>
        /// Each estimate request is built from currentCall.Clone(), with the picker addresses
        /// written on the clone.
        /// </summary>
        private CallItem currentCall;

        private View pnlEstimation;

        private View pnlProgress;

        private TextView lblResult;

        private TextView lblError;

        private Button btnCancel;

        private Button btnSave;

        private Button btnEstimate;

        private bool showEstimateButton;

        /// <summary>
        /// Read from preferences at the start of each estimate and reused by the retries of that
        /// estimate.
        /// </summary>
        private string sessionUID;

        /// <summary>
        /// The language of the default locale, captured once at construction and sent with both
        /// estimate and retry requests.
        /// </summary>
        private string languageCode;

        private string applicationId;

        /// <summary>
        /// Counts the Waiting replies of the current estimate; each new estimate starts again at 0.
        /// </summary>
        private int estimationRetry = 0;

        /// <summary>
        /// The cast throws if the context is not an Activity; the base class supplies the no-title
        /// dialog style.
        /// </summary>
        public AddressPickerDialog(Context p_context, CallItem p_call, EnumServiceNeedDestination p_need_destination, bool p_show_estimate, string p_application_id, Action<AddressPickerV2, AddressPickerV2> p_callback)
            : base(p_context, Resource.Layout.dialog_address_picker)
        {
            owner = (Activity)p_context;
            currentCall = p_call;
            callback = p_callback;
            NeedDestination = p_need_destination;
            showEstimateButton = p_show_estimate;
            applicationId = p_application_id;
            languageCode = Locale.Default.Language;
        }

        /// <summary>
        /// Unlike the other constructor, `as` leaves owner null instead of throwing when the
        /// context is not an Activity.
        /// </summary>
        public AddressPickerDialog(Context p_context, int p_theme, CallItem p_call, EnumServiceNeedDestination p_need_destination, bool p_show_estimate, string p_application_id, Action<AddressPickerV2, AddressPickerV2> p_callback)
            : base(p_context, p_theme, Resource.Layout.dialog_address_picker)
        {
            owner = p_context as Activity;
            currentCall = p_call;
            callback = p_callback;
            NeedDestination = p_need_destination;
            showEstimateButton = p_show_estimate;
            applicationId = p_application_id;
            languageCode = Locale.Default.Language;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The left-icon feature has to be requested before base.OnCreate sets the content
            // view, because Android rejects feature requests once content is added; OnStart then
            // sets the icon.
            RequestWindowFeature((int)WindowFeatures.LeftIcon);
            SetTitle(Resource.String.select_address);

            base.OnCreate(savedInstanceState);

            // The pickers exist only after base.OnCreate has run SetupUI, so this check has to
            // come after it.
            if (NeedDestination == EnumServiceNeedDestination.Required)
            {
                pickup.Validate();
                drop.Validate();
                return;
            }

            if (NeedDestination != EnumServiceNeedDestination.NoNeed)
                return;

            FindViewById(Resource.Id.drop).Visibility = ViewStates.Gone;
        }

        protected override void OnStart()
        {
            // Set dialog title icon
            SetFeatureDrawableResource((int)WindowFeatures.LeftIcon, Resource.Drawable.address);

            base.OnStart();
        }

        protected override void SetupUI()
        {
            pickup = this.FindViewById<AddressPickerV2>(Resource.Id.pickup);
            drop = this.FindViewById<AddressPickerV2>(Resource.Id.drop);

            btnCancel = this.FindViewById<Button>(Resource.Id.btn_cancel);
            btnCancel.Click += delegate
            {
                this.Cancel();
            };

            btnSave = this.FindViewById<Button>(Resource.Id.btn_save);
            // Only the pickup has to validate, so the drop picker may be passed on empty; the
            // dialog closes after the callback returns.
            btnSave.Click += delegate
            {
                hideError();
                if (pickup.Validate())
                {
                    callback?.Invoke(pickup, drop);
                    this.Dismiss();
                }
            };

            btnEstimate = this.FindViewById<Button>(Resource.Id.btn_estimate);
            // An estimate needs a destination, so when estimation is off or no destination is
            // needed the button keeps its layout visibility and has no click handler.
            if (showEstimateButton && NeedDestination != EnumServiceNeedDestination.NoNeed)
            {
                btnEstimate.Visibility = ViewStates.Visible;
                btnEstimate.Click += delegate
                {
                    StartEstimationProcess();
                };
            }

            pnlEstimation = FindViewById(Resource.Id.pnl_estimate);
            pnlProgress = FindViewById(Resource.Id.pnl_progress);
            lblResult = this.FindViewById<TextView>(Resource.Id.lbl_result);
            lblError = this.FindViewById<TextView>(Resource.Id.lbl_error);
        }

        public void SetSourceAddress(string p_address, LatLng p_address_location)
        {
            pickup.SetAddress(p_address, p_address_location);
        }

        public void SetDestinationAddress(string p_address, LatLng p_address_location)
        {
            drop.SetAddress(p_address, p_address_location);
        }

        /// <summary>
        /// Values other than Pickup and Drop do nothing.
        /// </summary>
        public void SetAddressFocus(EnumAddressType p_enum_address)
        {
            switch (p_enum_address)
            {
                case EnumAddressType.Pickup:
                    pickup.SetFocus();
                    break;
                case EnumAddressType.Drop:
                    drop.SetFocus();
                    break;
            }
        }

        public bool ValidateSourceAndDestination()
        {
            // The non-short-circuit & runs drop.Validate() even when the pickup fails, so both
            // pickers are checked in one pass.
            return pickup.Validate() & drop.Validate();
        }

        /// <summary>
        /// Does nothing unless both pickers validate. If the request cannot be started, the actions
        /// are restored, the estimate panel is hidden and the exception is rethrown to the caller.
        /// </summary>
        public void StartEstimationProcess()
        {
            hideError();
            if (ValidateSourceAndDestination())
            {
                var preferences = new BasePreferences(Context);
                // Kept in a field because RetryEstimation sends the same session.
                sessionUID = preferences.GetSessionUID();
                var call = currentCall.Clone();
                call.SrcAddress = pickup.ReadableAddress;
                call.SrcLat = pickup.Position.Latitude;
                call.SrcLon = pickup.Position.Longitude;
                call.DstAddress = drop.ReadableAddress;
                call.DstLat = drop.Position.Latitude;
                call.DstLon = drop.Position.Longitude;

                // Actions are locked while a request is in flight and unlocked in the completion
                // handler's finally block once no retry is pending.
                estimationRetry = 0;
                enableActions(false);
                // The previous result is hidden and the progress panel shown before the request
                // starts.
                lblResult.Visibility = ViewStates.Gone;
                pnlProgress.Visibility = ViewStates.Visible;
                pnlEstimation.Visibility = ViewStates.Visible;
                try
                {
                    new CallEstimate(sessionUID, call, applicationId, languageCode).Start(null, onCallEstimateCompleted);
                }
                catch
                {
                    enableActions(true);
                    AnimationUtility.FadeInView(pnlEstimation, ViewStates.Gone);
                    throw;
                }
            }
        }

        /// <summary>
        /// Polls again with the request id from a Waiting reply and the session stored by
        /// StartEstimationProcess. The reply goes to the same completion handler, which is how the
        /// polling loop continues.
        /// </summary>
        protected void RetryEstimation(string p_distance_request_uid)
        {
            try
            {
                new CallEstimateRetry(sessionUID, p_distance_request_uid, languageCode).Start(null, onCallEstimateCompleted);
            }
            catch
            {
                enableActions(true);
                AnimationUtility.FadeInView(pnlEstimation, ViewStates.Gone);
                throw;
            }
        }

        /// <summary>
        /// A faulted task and a null reply both show the internal-error message. If starting a
        /// retry throws, the assignment to l_retrying is skipped, so the finally block still
        /// re-enables the actions.
        /// </summary>
        protected void onCallEstimateCompleted(Task<EstimationResponse> p_task)
        {
            // Set when a retry poll was started, which keeps the actions locked until it answers.
            bool l_retrying = false;
            try
            {
                if (p_task.IsFaulted)
                {
                    onCallEstimateFailed(Context.Resources.GetString(Resource.String.err_internal_error));
                    return;
                }
                var response = p_task.Result;
                if (response == null)
                {
                    onCallEstimateFailed(Context.Resources.GetString(Resource.String.err_internal_error));
                    return;
                }

                switch (response.Status)
                {
                    case EnumEstimationStatus.Succeeded:
                        onCallEstimateSucceeded(response.Message);
                        break;
                    case EnumEstimationStatus.Waiting:
                        l_retrying = onCallEstimateWait(response.RequestUID);
                        break;
                    case EnumEstimationStatus.InvalidSession:
                        // An invalid session is handed to MainModule along with the owner
                        // activity; the finally block still re-enables the actions.
                        MainModule.ProcessInvalidSession(owner, response.Message);
                        break;
                    case EnumEstimationStatus.Failed:
                        onCallEstimateFailed(response.Message);
                        break;
                }
            }
            finally
            {
                if (!l_retrying)
                    owner.RunOnUiThread(() =>
                    {
                        enableActions(true);
                    });
            }
        }

        private void onCallEstimateSucceeded(string p_message)
        {
            // Swaps the progress panel for the result text on the UI thread.
            owner.RunOnUiThread(() =>
            {
                lblResult.Text = p_message;
                AnimationUtility.CrossfadeViews(pnlProgress, lblResult, Consts.ShortAnimationDuration);
            });
        }

        private void onCallEstimateFailed(string p_message)
        {
            owner.RunOnUiThread(() =>
            {
                // The result label is shown beside the error, so an earlier estimate is cleared.
                lblResult.Text = "";
                showError(p_message);
                // Fades the progress panel into the now-empty result label, which leaves the error
                // label to carry the message.
                AnimationUtility.CrossfadeViews(pnlProgress, lblResult, Consts.ShortAnimationDuration);
            });
        }

        /// <summary>
        /// Up to 3 retries with a 2 second pause each, about 6 seconds of waiting before the
        /// estimate is reported as failed. Returns whether a retry was started.
        /// </summary>
        private bool onCallEstimateWait(Guid p_request_uid)
        {
            // StartEstimationProcess resets the counter to 0, so Waiting replies one to three
            // raise it to 1, 2 and 3 and each polls again, while a fourth finds 3 and fails. The
            // sleep blocks the thread that delivered the reply for 2000 ms.
            if(estimationRetry < 3)
            {
                Java.Lang.Thread.Sleep(2000);
                estimationRetry++;
                RetryEstimation(p_request_uid.ToString());
                return true;
            }
            else
            {
                onCallEstimateFailed(this.Context.Resources.GetString(Resource.String.err_estimation_calculate_error));
                return false;
            }
        }

        /// <summary>
        /// The pickers are disabled, and the save and estimate buttons are removed from the layout
        /// (Gone) rather than greyed out.
        /// </summary>
        private void enableActions(bool p_enable)
        {
            pickup.Enabled = p_enable;
            drop.Enabled = p_enable;
            btnSave.Visibility = p_enable ? ViewStates.Visible : ViewStates.Gone;
            btnEstimate.Visibility = p_enable ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Fades the error label in with the message; hideError uses the same call with Gone to
        /// remove it.
        /// </summary>
        private void showError(string p_message)
        {
            lblError.Text = p_message;
            AnimationUtility.FadeInView(lblError, ViewStates.Visible);
        }

        private void hideError()
        {
            AnimationUtility.FadeInView(lblError, ViewStates.Gone);
        }
    }
}
