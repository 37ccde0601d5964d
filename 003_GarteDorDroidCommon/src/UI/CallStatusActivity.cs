/*
 * Screens that show the user's booked calls. Two list screens poll the server with MyCalls and
 * show the result. CallsStatusActivityV2 lets its MyCallsFragment decide when to poll, while
 * CallsStatusActivity polls on its own one-shot timer. In both, tapping a call sends a GetCall
 * request and opens CallStatusActivity with the service name, zoom and cancel flag read from the
 * local database. CallStatusActivity follows a single call: its timer starts
 * SingleCallStatusService, a broadcast receiver brings back the JSON answer, and each answer
 * restarts the timer until an ending status turns the next tick into closing the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Dialogs;
using GarteDor.Droid.Common.Services;
using GarteDor.Droid.Common.Views;
using GarteDor.Droid.Common.Views.Maps;
using Java.Util;
using System;
using System.Threading.Tasks;
using System.Timers;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// List screen whose polling is driven by the hosted fragment through IMyCallListFragment.
	/// Nothing in the lifecycle overrides starts or stops requests.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, ClearTaskOnLaunch = true, NoHistory = false)]
	public class CallsStatusActivityV2 : BaseActivity, Fragments.MyCallsFragment.IMyCallListFragment
	{
		/// <summary>
		/// Read once in OnCreate and reused for every poll; the single-call lookup reads
		/// preferences again.
		/// </summary>
		private string sessionUID;
		private string applicationId;

		protected Fragments.MyCallsFragment myCallsFragment = null;


		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

			this.SetContentView(Resource.Layout.activity_calls_status_v2);
			setupActionBar(false);

			// Null when the intent has no "app_id" extra; it is passed to GetCall as it is.
			applicationId = Intent.GetStringExtra("app_id");

			this.Title = this.Resources.GetString(Resource.String.activity_title_calls_status);

			// The fragment is taken from the inflated layout, so this lookup must follow
			// SetContentView.
			myCallsFragment = FragmentManager.FindFragmentById(Resource.Id.mycalls) as Fragments.MyCallsFragment;
			
			BasePreferences prefService = new BasePreferences(this);
			sessionUID = prefService.GetSessionUID();
		}

		protected override void OnResume()
		{
			base.OnResume();

		}

		protected override void OnPause()
		{
			base.OnPause();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Calls Reschedule before looking at the task, so the fragment schedules its next poll
		/// whatever the outcome. Returns -1 when there is no usable response and 1 otherwise.
		/// </summary>
		private int OnCallsStatusCompleted(Task<MyCallsResponse> p_task)
		{
			myCallsFragment.Reschedule();

			if (p_task == null || p_task.IsFaulted || p_task.Result == null)
			{
				RunOnUiThread(() =>
				{
					// The progress is hidden only under the same setting that made OnTick show it.
					if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
						myCallsFragment.HideProgress();

					ShowErrorMessage(this.Resources.GetString(Resource.String.err_invalid_operation));
				});
				return -1;
			}
			MyCallsResponse l_response = p_task.Result;

			RunOnUiThread(() =>
			{
				if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
					myCallsFragment.HideProgress();

				switch (l_response.Status)
				{
					case EnumMyCallsStatus.OK:
						myCallsFragment.SetCalls(l_response.Calls);
						break;
					case EnumMyCallsStatus.PASSENGER_NOT_FOUND:
						MainModule.ProcessInvalidSession(this, l_response.Message);
						// Leaves the lambda, so an invalid session skips ShowCallsList.
						return;
					case EnumMyCallsStatus.NOT_OK:
						ShowErrorMessage(l_response.Message);
						// A NOT_OK reply empties the list rather than leaving the previous calls
						// on screen.
						myCallsFragment.SetCalls(new System.Collections.Generic.List<Call>());
						break;
				}

				myCallsFragment.ShowCallsList();
			});
			return 1;
		}

		/// <summary>
		/// Shows a blocking progress that each completion path of onGetCallComplete hides.
		/// </summary>
		public void GetSelectedCallFromServer(string p_reservation_uid, string p_application_id)
		{
			BasePreferences prefService = new BasePreferences(this);
			string l_session_uid = prefService.GetSessionUID();

			ShowProgress(Resource.String.msg_retrieving_reservation);
			new GetCall(l_session_uid, p_reservation_uid, p_application_id, Locale.Default.Language).Start(null, onGetCallComplete);
		}

		private void onGetCallComplete(Task<GetCallResponse> p_task)
		{
			if (p_task.IsFaulted || p_task.Result == null)
			{
				onGetCallFailed(Resources.GetString(Resource.String.err_internal_error));
				return;
			}
			GetCallResponse l_response = p_task.Result;
			switch (l_response.Status)
			{
				case EnumGetCallResponseStatus.OK:
					// The reservation id comes from the server's copy of the call.
					string l_reservation_uid = l_response.Call.ReservationUID;
					Core.Common.Data.CallItem l_call = new Core.Common.Data.CallItem(l_response.Call);
					onGetCallSucceeded(l_call, l_reservation_uid);
					break;
				case EnumGetCallResponseStatus.PASSENGER_NOT_FOUND:
					MainModule.ProcessInvalidSession(this, l_response.Message);
					break;
				case EnumGetCallResponseStatus.NOT_OK:
					onGetCallFailed(l_response.Message);
					break;
			}
		}

		private void onGetCallSucceeded(Core.Common.Data.CallItem p_call, string p_reservation_uid)
		{
			RunOnUiThread(() =>
			{
				HideProgress();

				// service info from db
				string l_service_name;
				bool l_allow_call_cancel;
				// Zoom, name and cancel flag come from the local database by service id, not from
				// the server reply.
				float l_map_zoom_level =
					DBManager.GetServiceMapZoomAndServiceName(p_call.ServiceId, out l_service_name, out l_allow_call_cancel);

				// call info for status activity
				Core.Common.Data.CallItemForStatus l_call_item =
					new Core.Common.Data.CallItemForStatus(l_service_name, l_map_zoom_level, p_reservation_uid, l_allow_call_cancel, p_call);

				CallStatusActivity.Show(this, l_call_item);
			});
		}

		private void onGetCallFailed(string p_message)
		{
			RunOnUiThread(() =>
			{
				HideProgress();
				Toast.MakeText(this, p_message, ToastLength.Long).Show();
			});
		}

		/// <summary>
		/// Explicit interface member, reachable only through the fragment's interface reference. It
		/// shows the progress only when the setting is 1, then sends one MyCalls request.
		/// </summary>
		void Fragments.MyCallsFragment.IMyCallListFragment.OnTick()
		{
			if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
				RunOnUiThread(() =>
				{
					myCallsFragment.ShowProgress();
					ClearErrorMessage();
				});

			new MyCalls(sessionUID, Locale.Default.Language).Start(null, OnCallsStatusCompleted);
		}

		/// <summary>
		/// The tapped call is fetched again from the server before its status screen opens.
		/// </summary>
		void Fragments.MyCallsFragment.IMyCallListFragment.OnItemClick(string p_reservation_uid)
		{
			GetSelectedCallFromServer(p_reservation_uid, applicationId);
		}
	}

	/// <summary>
	/// List screen that drives its own polling; each poll is a single MyCalls request followed by a
	/// single timer restart.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, ClearTaskOnLaunch = true, NoHistory = false)]
	public class CallsStatusActivity : BaseActivity
	{
		/// <summary>
		/// AutoReset is false, so each Elapsed fires once; only OnCallsStatusCompleted starts the
		/// timer again.
		/// </summary>
		private System.Timers.Timer timer;
		/// <summary>
		/// True between OnResume and OnPause; only then does a reply restart the timer.
		/// </summary>
		private volatile bool resumed;
		/// <summary>
		/// True while a poll waits for its reply; a resume then leaves the restart to that reply.
		/// </summary>
		private volatile bool pollPending;
		/// <summary>
		/// Starts with an empty list; an OK reply replaces its Calls, and a NOT_OK reply swaps in a
		/// new empty list.
		/// </summary>
		private CallsStatusAdapterV2 adapter;
		private RecyclerView recyclerView;
		private TextView emptyView;
		private ProgressBar progress;

		private string sessionUID;
		private string applicationId;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

			this.SetContentView(Resource.Layout.activity_calls_status);
			setupActionBar(false);

			applicationId = Intent.GetStringExtra("app_id");

			this.Title = this.Resources.GetString(Resource.String.activity_title_calls_status);

			emptyView = FindViewById<TextView>(Resource.Id.empty);
			initRecyclerView();

			progress = FindViewById<ProgressBar>(Resource.Id.progress);

			BasePreferences prefService = new BasePreferences(this);
			sessionUID = prefService.GetSessionUID();
		}

		private void initRecyclerView()
		{
			recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
			recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
			// The adapter reports taps by position, which OnItemClick uses as an index into
			// adapter.Calls.
			adapter = new CallsStatusAdapterV2(this, new System.Collections.Generic.List<Call>(), OnItemClick);
			recyclerView.SetAdapter(adapter);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// The timer is created once and kept across pauses; each resume polls immediately
			// instead of waiting a full interval, unless a poll still waits for its reply.
			resumed = true;
			if (timer == null)
			{
				timer = new System.Timers.Timer();
				// The interval is read from the settings only once, when the timer is created.
				timer.Interval = Cache.AppSettings.IntervalMultipleCallsStatus;
				timer.Elapsed += OnTick;
				timer.AutoReset = false;
			}
			// Example: if the screen is paused and resumed while a request is out, pollPending is
			// still true, so no second request is sent; the late reply sees resumed set again and
			// starts the timer.
			if (!pollPending)
				OnTick(null, null);
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Stop halts a pending tick; a request already in flight does not start the timer again
			// while paused.
			resumed = false;
			if (timer != null)
				timer.Stop();
		}

		protected override void OnDestroy()
		{
			// The timer is still null if the screen was never resumed.
			if (timer != null)
				timer.Close();
			base.OnDestroy();
		}

		/// <summary>
		/// Runs on a thread-pool thread when the timer fires, and on the UI thread when called from
		/// OnResume, so view changes go through RunOnUiThread.
		/// </summary>
		private void OnTick(object sender, ElapsedEventArgs e)
		{
			if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
				RunOnUiThread(() =>
				{
					progress.Visibility = ViewStates.Visible;
					ClearErrorMessage();
				});

			// Set before the request starts, so a reply that arrives quickly cannot clear it first
			// and then find it set true again afterwards.
			pollPending = true;
			new MyCalls(sessionUID, Locale.Default.Language).Start(null, OnCallsStatusCompleted);
		}

		private void OnItemClick(int p_position)
		{
			// The position indexes the list the adapter currently holds.
			Call l_selectedItem = adapter.Calls[p_position];
			if (l_selectedItem != null)
			{
				GetSelectedCallFromServer(l_selectedItem.ReservationUID, applicationId);
			}
		}

		private int OnCallsStatusCompleted(Task<MyCallsResponse> p_task)
		{
			// Restarting first keeps polling alive whatever the outcome, including a faulted task,
			// as long as the screen is shown; OnResume polls again after a pause.
			pollPending = false;
			if (resumed)
				timer.Start();

			if (p_task == null || p_task.IsFaulted || p_task.Result == null)
			{
				RunOnUiThread(() =>
				{
					if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
						progress.Visibility = ViewStates.Invisible;

					ShowErrorMessage(this.Resources.GetString(Resource.String.err_invalid_operation));
				});
				return -1;
			}
			MyCallsResponse l_response = p_task.Result;

			RunOnUiThread(() =>
			{
				if (Cache.AppSettings.ShowProgressOnCheckCallStatus == 1)
					progress.Visibility = ViewStates.Invisible;

				switch (l_response.Status)
				{
					case EnumMyCallsStatus.OK:
						adapter.Calls = l_response.Calls;
						adapter.NotifyDataSetChanged();
						// Reached on OK and NOT_OK; the PASSENGER_NOT_FOUND branch returns before
						// this point.
						break;
					case EnumMyCallsStatus.PASSENGER_NOT_FOUND:
						MainModule.ProcessInvalidSession(this, l_response.Message);
						return;
					case EnumMyCallsStatus.NOT_OK:
						ShowErrorMessage(l_response.Message);
						adapter.Calls = new System.Collections.Generic.List<Call>();
						adapter.NotifyDataSetChanged();
						break;
				}

				// The first reply that reaches here shows the list and hides the empty view, even
				// when the list is empty; later replies skip this block.
				if (recyclerView.Visibility != ViewStates.Visible)
				{
					recyclerView.Visibility = ViewStates.Visible;
					emptyView.Visibility = ViewStates.Gone;
				}
			});
			return 1;
		}

		/// <summary>
		/// Same flow as in CallsStatusActivityV2, with the session read again from preferences on
		/// each call.
		/// </summary>
		public void GetSelectedCallFromServer(string p_reservation_uid, string p_application_id)
		{
			BasePreferences prefService = new BasePreferences(this);
			string l_session_uid = prefService.GetSessionUID();

			ShowProgress(Resource.String.msg_retrieving_reservation);
			new GetCall(l_session_uid, p_reservation_uid, p_application_id, Locale.Default.Language).Start(null, onGetCallComplete);
		}

		private void onGetCallComplete(Task<GetCallResponse> p_task)
		{
			// IsFaulted is checked first, so Result is read only from a task that did not fault.
			if (p_task.IsFaulted || p_task.Result == null)
			{
				onGetCallFailed(Resources.GetString(Resource.String.err_internal_error));
				return;
			}
			GetCallResponse l_response = p_task.Result;
			switch (l_response.Status)
			{
				case EnumGetCallResponseStatus.OK:
					string l_reservation_uid = l_response.Call.ReservationUID;
					Core.Common.Data.CallItem l_call = new Core.Common.Data.CallItem(l_response.Call);
					onGetCallSucceeded(l_call, l_reservation_uid);
					break;
				case EnumGetCallResponseStatus.PASSENGER_NOT_FOUND:
					MainModule.ProcessInvalidSession(this, l_response.Message);
					break;
				case EnumGetCallResponseStatus.NOT_OK:
					onGetCallFailed(l_response.Message);
					break;
			}
		}

		private void onGetCallSucceeded(Core.Common.Data.CallItem p_call, string p_reservation_uid)
		{
			RunOnUiThread(() =>
			{
				HideProgress();

				// service info from db
				string l_service_name;
				bool l_allow_call_cancel;
				// Zoom, service name and cancel flag come from the local database by the call's
				// service id, not from the server reply.
				float l_map_zoom_level = 
					DBManager.GetServiceMapZoomAndServiceName(p_call.ServiceId, out l_service_name, out l_allow_call_cancel);

				// call info for status activity
				Core.Common.Data.CallItemForStatus l_call_item =
					new Core.Common.Data.CallItemForStatus(l_service_name, l_map_zoom_level, p_reservation_uid, l_allow_call_cancel, p_call);

				// Hands the assembled item to the status screen through its static field.
				CallStatusActivity.Show(this, l_call_item);
			});
		}

		private void onGetCallFailed(string p_message)
		{
			RunOnUiThread(() =>
			{
				HideProgress();
				Toast.MakeText(this, p_message, ToastLength.Long).Show();
			});
		}

	}

	/// <summary>
	/// Status of one booked call, with its map. The call to follow is handed over by Show, since it
	/// cannot travel as an intent extra. While the screen is shown SingleCallStatusService asks the
	/// server for the status every IntervalSingleCallStatus ms, one request at a time, and answers
	/// through SingleCallStatusReceiver; once the call has ended the screen closes after the
	/// service's time-out.
	/// </summary>
	[Activity(Label = "@string/activity_title_call_status", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = false)]
	public class CallStatusActivity : BaseActivity
	{
		/// <summary>
		/// Written by Show just before StartActivity and read in OnCreate. It is one static slot,
		/// so the most recent Show decides what the next screen displays.
		/// </summary>
		private static Core.Common.Data.CallItemForStatus callToShow;

		/// <summary>
		/// Instance copy taken in OnCreate; a later Show does not change what this screen follows.
		/// </summary>
		protected Core.Common.Data.CallItemForStatus call;

		private HTCallStatusMapView mapView;
		private CustomMarker pin;
		private TextView lblStatus;
		private ProgressBar progress;
		private View btnCancel;
		private Receivers.SingleCallStatusReceiver receiver;
		/// <summary>
		/// One-shot: each answer of the service restarts it. Once the call has ended its interval is
		/// the service's time-out and its tick closes the screen.
		/// </summary>
		private System.Timers.Timer timer;
		/// <summary>
		/// The first vehicle in an answer goes to SetAcceptedVehicle; after that, answers only move
		/// its position.
		/// </summary>
		private bool vehicleAccepted;
		/// <summary>
		/// Set by showStatus when the call reaches Completed, Canceled or NoDriver; from then on, a
		/// tick closes the screen instead of polling.
		/// </summary>
		private bool ended;

		public static void Show(Activity p_activity, Core.Common.Data.CallItemForStatus p_call)
		{
			callToShow = p_call;
			p_activity.StartActivity(new Intent(p_activity, typeof(CallStatusActivity)));
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Must come before the setup below, which reads the call for the map, pin, labels and
			// button handlers.
			call = callToShow;

			SetContentView(Resource.Layout.activity_call_status);
			setupActionBar(false);

			// The map is ready only after this, so its pickup and markers come from the call.
			mapView = FindViewById<HTCallStatusMapView>(Resource.Id.map);
			mapView.Call = call;
			mapView.DefaultZoom = call.MapZoom;
			mapView.PickupPosition = new LatLng(call.SourceLatitude, call.SourceLongitude);
			pin = mapView.FindViewById<CustomMarker>(Resource.Id.map_pin);
			pin.Header = call.ServiceName;
			pin.Source = call.SourceAddress;
			pin.Destination = call.DestinationAddress;
			pin.Note = call.Note;
			// -1 is the same value showStatus sets whenever the status is not Assigned.
			pin.MinutesAway = -1;
			pin.Visibility = ViewStates.Visible;

			LayoutInflater.Inflate(Resource.Layout.layout_call_status_details, FindViewById<ViewGroup>(Resource.Id.pnl), true);
			lblStatus = FindViewById<TextView>(Resource.Id.status);
			// A call without a date is labelled with the "now" string.
			FindViewById<TextView>(Resource.Id.lbl_date).Text = call.Date == null ? Resources.GetString(Resource.String.now) : call.DateString;
			FindViewById<TextView>(Resource.Id.lbl_from).Text = call.SourceAddress;
			FindViewById<TextView>(Resource.Id.lbl_to).Text = call.DestinationAddress;
			FindViewById<TextView>(Resource.Id.lbl_note).Text = call.Note;
			progress = FindViewById<ProgressBar>(Resource.Id.progress);

			btnCancel = FindViewById(Resource.Id.btn_cancel);
			// Cancel is offered only when the service allows it; an ending status or a successful
			// cancel hides it.
			btnCancel.Visibility = call.AllowCallCancel ? ViewStates.Visible : ViewStates.Gone;
			btnCancel.Click += (sender, e) => askCancelCall();
			FindViewById(Resource.Id.btn_close).Click += (sender, e) => Finish();
			FindViewById(Resource.Id.mnu_rate).Click += (sender, e) => new EvaluationDialog(this, call.ReservationUID, null).Show();
			FindViewById(Resource.Id.mnu_share).Click += (sender, e) => new ShareTripDialog(this, call.ReservationUID).Show();
			FindViewById(Resource.Id.btn_complaint).Click += (sender, e) => new ComplaintDialog(this, call.ReservationUID, null).Show();
			FindViewById(Resource.Id.btn_lost_object).Click += (sender, e) => new LostObjectsDialog(this, call.ReservationUID, null).Show();

			// Status answers reach the screen only through this receiver and its two callbacks.
			receiver = new Receivers.SingleCallStatusReceiver();
			receiver.OnStartCallback = onStatusCheckStarted;
			receiver.OnCompletedCallback = onStatusCheckCompleted;
		}

		protected override void OnResume()
		{
			base.OnResume();
			// The receiver is registered on each resume and unregistered on each pause, so no
			// answer is handled while paused and the timer is not restarted then.
			RegisterReceiver(receiver, new IntentFilter(Receivers.SingleCallStatusReceiver.ReceiverAction_GetSingleCallStatus));

			if (timer == null)
			{
				timer = new System.Timers.Timer();
				timer.Interval = Cache.AppSettings.IntervalSingleCallStatus;
				timer.Elapsed += onTick;
				timer.AutoReset = false;
			}
			// Each resume checks at once instead of waiting an interval. If the call has already
			// ended, this tick closes the screen.
			onTick(null, null);
		}

		protected override void OnPause()
		{
			base.OnPause();
			UnregisterReceiver(receiver);
			// Stops a pending tick. Because the receiver is gone, a late answer cannot start the
			// timer again while paused.
			timer.Stop();
		}

		protected override void OnDestroy()
		{
			if (timer != null)
				timer.Close();
			base.OnDestroy();
		}

		/// <summary>
		/// Runs on a pool thread when fired by the timer.
		/// </summary>
		private void onTick(object sender, ElapsedEventArgs e)
		{
			// Finish is posted to the UI thread because timer ticks run on a pool thread.
			if (ended)
			{
				RunOnUiThread(() => Finish());
				return;
			}

			// The service gets the reservation id as the "ruid" extra; its answer comes back
			// through the receiver, not through this call.
			Intent l_intent = new Intent(this, typeof(SingleCallStatusService));
			l_intent.PutExtra("ruid", call.ReservationUID);
			StartService(l_intent);
		}

		private void onStatusCheckStarted()
		{
			progress.Visibility = ViewStates.Visible;
			ClearErrorMessage();
		}

		/// <summary>
		/// p_value is the service's answer as JSON, null when the request failed.
		/// </summary>
		private void onStatusCheckCompleted(string p_value)
		{
			progress.Visibility = ViewStates.Invisible;

			// A null value, or JSON that deserializes to null, ends up in the generic internal
			// error.
			GetCallStatusResponse l_response = p_value == null ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<GetCallStatusResponse>(p_value);
			if (l_response == null)
				ShowErrorMessage(Resources.GetString(Resource.String.err_internal_error));
			else if (l_response.Status == EnumGetCallStatus.InvalidSession)
			{
				MainModule.ProcessInvalidSession(this, l_response.Message);
				// Returns before timer.Start, so an invalid session stops polling.
				return;
			}
			else if (l_response.Status == EnumGetCallStatus.Error)
				ShowErrorMessage(l_response.Message);
			else
				showStatus(l_response);

			// Restarts the one-shot timer after every handled answer, errors included. Example: if
			// the service's time-out is 5000, the screen closes about 5 s after the answer that
			// ended the call.
			timer.Start();
		}

		private void showStatus(GetCallStatusResponse p_response)
		{
			lblStatus.Text = p_response.Message;

			if (p_response.Vehicle != null)
			{
				if (vehicleAccepted)
					mapView.UpdateVehiclePositionOnMap(p_response.Vehicle);
				else
					mapView.SetAcceptedVehicle(p_response.Vehicle);
				vehicleAccepted = true;
			}
			// The pin shows minutes only while the call is Assigned; any other status resets them
			// to -1.
			pin.MinutesAway = p_response.Status == EnumGetCallStatus.Assigned ? p_response.MinutesAway : -1;

			if (p_response.Status == EnumGetCallStatus.Completed || p_response.Status == EnumGetCallStatus.Canceled || p_response.Status == EnumGetCallStatus.NoDriver)
			{
				ended = true;
				btnCancel.Visibility = ViewStates.Gone;
				// The time-out comes from the local service record for this call. The timer.Start
				// that follows in onStatusCheckCompleted runs with this interval.
				timer.Interval = Operations.GetService(call.ServiceId).TimeOutMilSecondsFromCallStatusToDashboard;
			}
		}

		private void askCancelCall()
		{
			// The call is cancelled only after the user confirms with yes; no does nothing.
			new Android.Support.V7.App.AlertDialog.Builder(this)
				.SetTitle(Resource.String.dlg_title_confirmation)
				.SetMessage(Resource.String.dlg_question_cancel_call)
				.SetPositiveButton(Resource.String.yes, delegate { cancelCall(); })
				.SetNegativeButton(Resource.String.no, delegate { })
				.Show();
		}

		private void cancelCall()
		{
			ShowProgress(Resource.String.msg_canceling_call);
			new CancelCall(new BasePreferences(this).GetSessionUID(), call.ReservationUID, Locale.Default.Language).Start(null, onCancelCallCompleted);
		}

		private int onCancelCallCompleted(Task<CancelCallResponse> p_task)
		{
			RunOnUiThread(() =>
			{
				HideProgress();

				// The progress is hidden before the checks, so every outcome clears it.
				if (p_task.IsFaulted || p_task.Result == null)
				{
					ShowErrorMessage(Resources.GetString(Resource.String.err_internal_error));
					return;
				}
				CancelCallResponse l_response = p_task.Result;
				switch (l_response.Status)
				{
					case EnumCancelCallStatus.Ok:
						// The next status check shows the call cancelled and ends it.
						Toast.MakeText(this, l_response.Message, ToastLength.Short).Show();
						btnCancel.Visibility = ViewStates.Gone;
						break;
					case EnumCancelCallStatus.InvalidSession:
						MainModule.ProcessInvalidSession(this, l_response.Message);
						break;
					case EnumCancelCallStatus.ReservationNotFound:
						ShowErrorMessage(Resources.GetString(Resource.String.err_reservation_not_found));
						break;
					default:
						ShowErrorMessage(l_response.Message);
						break;
				}
			});
			// The return value is the same, 0, on every path.
			return 0;
		}
	}
}
