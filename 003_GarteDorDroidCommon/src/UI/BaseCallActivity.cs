/*
 * Abstract base for a screen that books a call for one service. OnCreate loads that service's call
 * into the static CurrentCallManager by the "service_id" extra, returns home if there is none,
 * then inflates the subclass layout and wires whichever buttons the subclass assigned. Booking
 * runs confirmAndCall, then CallStart, then onStartCallCompleted; on success the call is stored
 * locally, and the screen either opens CallStatusActivity or closes, depending on the service's
 * ShowMap flag. Estimation replies arrive in onCallEstimateCompleted, where a WAIT reply is
 * retried after two seconds, at most three times, before an error is shown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Data;
using GarteDor.Droid.Common.Dialogs;
using GarteDor.Droid.Common.Views;
using GarteDor.Droid.Common.Views.Maps;
using Java.Util;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// Subclasses supply the layout, the application id and the call and estimate handlers, and may
	/// assign the three buttons in AfterInflateComplete.
	/// </summary>
	public abstract class BaseCallActivity : BaseActivity, CustomMarker.IActionListener
	{
		/// <summary>
		/// Any of these buttons may stay null; OnCreate attaches handlers only to the ones that are
		/// set.
		/// </summary>
		protected Button btnCall;
		protected Button btnServices;
		protected Button btnEstimate;
		protected int activityResId;
		protected Location lastKnownLocation;

		/// <summary>
		/// Serves both as the error exit in OnCreate and as the callback handed to the GPS check.
		/// </summary>
		public abstract bool StartHomeActivity(Context p_context, bool p_cause_error);
		protected abstract void StartDashboardActivity(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit);

		protected abstract void prepareLocation();
		protected abstract void ActionCall(object sender, EventArgs e);
		protected abstract void ActionEstimate(object sender, EventArgs e);

		protected abstract int GetActivityLayoutId();
		protected abstract void AfterInflateComplete();
		protected abstract string GetApplicationId();

		public abstract void OnAddressSelectedFromDialog(AddressPickerV2 p_source, AddressPickerV2 p_destination);

		public virtual void OnPickupChanged(string p_address, LatLng p_position, bool p_update_camera_position) { }
		public virtual void OnDropChanged(string p_address, LatLng p_position) { }
		public virtual void ResolveLocation(double p_latitude, double p_longitude, bool p_update_map_target) { }

		protected virtual bool CheckGPS()
		{
			// StartHomeActivity goes in as a method group, so MainModule can call it; the result
			// is whatever MainModule returns.
			return MainModule.CheckIfGpsActivated(this, StartHomeActivity);
		}

		protected virtual void OnDriverNoteChanged(string p_note)
		{
		}

		protected bool firstLoad;
		private Dialog dialog;

		/// <summary>
		/// Opens the address picker with the current call's addresses, focused on p_enum_address;
		/// the chosen pair comes back through p_callback.
		/// </summary>
		public void ShowAddressDialog(bool p_show_estimation, string p_application_id, EnumAddressType p_enum_address, Action<AddressPickerV2, AddressPickerV2> p_callback)
		{
			AddressPickerDialog l_dlg = new AddressPickerDialog(this, CurrentCallManager.CurrentCall,
				CurrentCallManager.ServiceInfoForCall.DestinationIsRequired, p_show_estimation, p_application_id, p_callback);

			l_dlg.Show();

			l_dlg.SetSourceAddress(CurrentCallManager.CurrentCall.SrcAddress, CurrentCallManager.SourceLocation);
			l_dlg.SetDestinationAddress(CurrentCallManager.CurrentCall.DstAddress, CurrentCallManager.DestinationLocation);
			l_dlg.SetAddressFocus(p_enum_address);

			// Estimation starts only when the caller asked for it and the dialog accepts both
			// addresses.
			if (p_show_estimation && l_dlg.ValidateSourceAndDestination())
				l_dlg.StartEstimationProcess();
		}

		protected override void OnCreate(Bundle bundle)
		{
			// Set before base.OnCreate, so it is already true while the base runs.
			firstLoad = true;
			base.OnCreate(bundle);
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

			// Without the extra, service id 99 is used. Everything below reads the call and
			// service info that this loads into CurrentCallManager.
			CurrentCallManager.LoadByServiceId(Intent.GetIntExtra("service_id", 99));  // get service info from db
			if (CurrentCallManager.CurrentCall == null)
			{
				// Leaves before SetContentView, so no layout is inflated and no button is wired.
				StartHomeActivity(this, true);
				return;
			}
			SetContentView(GetActivityLayoutId());

			setupActionBar();

			// Must follow SetContentView so the subclass can find its views and assign the buttons
			// that are wired below.
			AfterInflateComplete();

			prepareLocation();


			if (btnEstimate != null)
			{
				// The handler is attached even when the service hides the button.
				btnEstimate.Visibility = CurrentCallManager.ServiceInfoForCall.ShowEstimation ? ViewStates.Visible : ViewStates.Gone;
				btnEstimate.Click += new EventHandler(ActionEstimate);
			}

			if (btnCall != null)
				btnCall.Click += new EventHandler(ActionCall);

			if (btnServices != null)
				btnServices.Click += onServicesClick;

			CheckGPS();
		}

		protected void confirmAndCall()
		{
			// The booking request is sent only from the dialog's confirm action.
			new ConfirmCallDialog(this, CurrentCallManager.ServiceInfoForCall, () =>
			{
				// The catch hides this progress if building or starting the request throws
				// synchronously, then rethrows.
				ShowProgress(Resource.String.msg_contacting_server);
				try
				{
					BasePreferences prefService = new BasePreferences(this);
					string l_session_uid = prefService.GetSessionUID();

					string l_application_id = GetApplicationId();

					new CallStart(l_session_uid, CurrentCallManager.CurrentCall, l_application_id, Java.Util.Locale.Default.Language)
						.Start(null, onStartCallCompleted);
				}
				catch
				{
					HideProgress();
					throw;
				}
			}).Show();
		}

		protected void onStartCallCompleted(Task<CallResponse> p_task)
		{
			// IsFaulted is tested first, so Result is read only from a task that did not fault.
			if (p_task.IsFaulted || p_task.Result == null)
			{
				onStartCallFailed();
				return;
			}
			CallResponse l_response = p_task.Result;
			switch (l_response.Status)
			{
				case EnumStartCallStatus.OK:
					onStartCallSucceeded(l_response.ReservationUID);
					break;
				case EnumStartCallStatus.PASSENGER_NOT_FOUND:
					MainModule.ProcessInvalidSession(this, l_response.Message);
					break;
				case EnumStartCallStatus.NOT_OK:
					onStartCallFailed();
					break;
				default:
					break;
			}
		}

		private void onStartCallSucceeded(string p_reservation_uid)
		{
			// The call is stored locally under its reservation id before the screen changes.
			Operations.InsertCall(CurrentCallManager.CurrentCall, p_reservation_uid);

			RunOnUiThread(() =>
			{
				HideProgress();

				// Services with a map go on to the status screen for this reservation; the others
				// just close this screen.
				if (CurrentCallManager.ServiceInfoForCall.ShowMap)
				{
					ServiceInfoForCall l_service_info = CurrentCallManager.ServiceInfoForCall;
					CallItemForStatus l_call_item =
						new CallItemForStatus(l_service_info.Name, l_service_info.MapZoom, p_reservation_uid, l_service_info.AllowCallCancel, CurrentCallManager.CurrentCall);
					CallStatusActivity.Show(this, l_call_item);
				}
				else
				{
					Finish();
				}

			});
		}

		private void onStartCallFailed()
		{
			RunOnUiThread(() =>
			{
				HideProgress();
				Toast.MakeText(this, "...Failed...", ToastLength.Short).Show();
			});
		}

		/// <summary>
		/// Counts WAIT replies; only onCallEstimateWait increments it.
		/// </summary>
		protected int EstimationRetry = 0;
		protected void RetryEstimation(string p_distance_request_uid)
		{
			BasePreferences prefService = new BasePreferences(this);
			string l_session_uid = prefService.GetSessionUID();

			try
			{
				new CallEstimateRetry(l_session_uid, p_distance_request_uid, Java.Util.Locale.Default.Language).Start(null, onCallEstimateCompleted);
			}
			catch
			{
				HideProgress();
				throw;
			}
		}

		protected void onCallEstimateCompleted(Task<EstimationResponse> p_task)
		{
			if (p_task.IsFaulted)
			{
				onCallEstimateFailed("Faulted : " + Resources.GetString(Resource.String.err_internal_error));
				return;
			}
			EstimationResponse l_response = p_task.Result;
			if (l_response == null)
			{
				onCallEstimateFailed("Response Null : " + Resources.GetString(Resource.String.err_internal_error));
				return;
			}
			switch (l_response.Status)
			{
				case EnumEstimationStatus.NOT_OK:
					onCallEstimateFailed(l_response.Message);
					break;
				case EnumEstimationStatus.OK:
					onCallEstimateSucceeded(l_response.Message);
					break;
				case EnumEstimationStatus.WAIT:
					onCallEstimateWait(l_response.RequestUID);
					break;
				case EnumEstimationStatus.PASSENGER_NOT_FOUND:
					MainModule.ProcessInvalidSession(this, l_response.Message);
					break;
				default:
					break;
			}
		}

		private void onCallEstimateSucceeded(string p_message)
		{
			// The close button's delegate reads l_dlg when it is clicked, by which time Create has
			// assigned it.
			AlertDialog l_dlg = null;
			RunOnUiThread(() =>
			{
				HideProgress();

				AlertDialog.Builder l_builder = new AlertDialog.Builder(this);
				l_builder.SetTitle("Estimation");
				l_builder.SetMessage(p_message);
				l_builder.SetCancelable(true);
				l_builder.SetPositiveButton(Resources.GetString(Resource.String.close),
					delegate (object c, DialogClickEventArgs e)
					{
						l_dlg.Dismiss();
					});
				l_dlg = l_builder.Create();
				l_dlg.Show();
			});
		}

		private void onCallEstimateFailed(string p_message)
		{
			AlertDialog l_dlg = null;
			RunOnUiThread(() =>
			{
				HideProgress();

				AlertDialog.Builder l_builder = new AlertDialog.Builder(this);
				l_builder.SetTitle("Estimation");
				l_builder.SetMessage(p_message);
				l_builder.SetCancelable(true);
				l_builder.SetPositiveButton(Resources.GetString(Resource.String.close),
					delegate (object c, DialogClickEventArgs e)
					{
						l_dlg.Dismiss();
					});
				l_dlg = l_builder.Create();
				l_dlg.Show();
			});
		}

		/// <summary>
		/// With the counter at 0, a WAIT reply sleeps 2 s, sets it to 1 and retries. The fourth
		/// WAIT reply finds 3 and shows the error, so at most three retries and about 6 s of
		/// sleeping.
		/// </summary>
		private void onCallEstimateWait(Guid p_request_uid)
		{
			if (EstimationRetry < 3)
			{
				// Blocks whatever thread delivered the reply for the whole delay.
				System.Threading.Thread.Sleep(2000);
				EstimationRetry++;
				RetryEstimation(p_request_uid.ToString());
			}
			else
			{
				onCallEstimateFailed(Resources.GetString(Resource.String.err_estimation_calculate_error));
			}
		}
		


		// On Services Clicked
		protected void onServicesClick(object sender, EventArgs e)
		{
			// Finishes this screen and slides the dashboard in from the left.
			StartDashboardActivity(this, true, true, Resource.Animation.in_from_left, Resource.Animation.out_to_right);
		}

		public void OnAddressClick(EnumAddressType p_address_type, bool p_show_estimation)
		{
			// The dialog's result goes to the subclass through OnAddressSelectedFromDialog.
			ShowAddressDialog(p_show_estimation, GetApplicationId(), p_address_type, OnAddressSelectedFromDialog);
		}

		public void OnNoteClick(string p_note)
		{
			ShowDriverNoteDialog();
		}

		protected void ShowDriverNoteDialog()
		{
			// The base OnDriverNoteChanged ignores the note, so only subclasses that override it
			// act on the result.
			DriverNoteDialog dialog = new DriverNoteDialog(this, OnDriverNoteChanged);
			dialog.Show();
		}
	}
}
