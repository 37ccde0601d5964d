/*
 * Startup gate that runs once the terms are accepted. Users who have not accepted are sent to the
 * terms screen. Everyone else triggers a background request for application data and waits for its
 * result through a broadcast receiver. Depending on the reported status, the screen offers or
 * demands an update, reports an invalid session, or moves on through setupUI, which ends by
 * finishing this screen. Callbacks are registered in OnResume and removed in OnPause, so results
 * are handled only while the screen is in front.
 */
using Android.App;
using Android.Views;
using Android.Content.PM;
using Android.Content;
using GarteDor.Core.Model;
using Android.Widget;
using GarteDor.Droid.Common.UI;
using Android.OS;
using GarteDor.Droid.Common.Receivers;
using GarteDor.Droid.Common.Utility;
using GarteDor.Droid.Common;

namespace GarteDor.Droid.BaseClient.ui
{
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class InitActivity : BaseActivity
	{
		protected Dialog l_dlg;
		protected MyServiceListenerReceiver receiver;
		protected string ApplicationID;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			SetContentView(Resource.Layout.activity_startup);

			// Only a value of exactly 1 counts as accepted. Finish does not end OnCreate, so the
			// receiver below is still created.
			if (Cache.AppSettings.AcceptTerms != 1)
			{
				showTermOfUseActivity();
				Finish();
			}
			
			receiver = new MyServiceListenerReceiver();
		}

		protected override void OnResume()
		{
			base.OnResume();
			if (receiver != null)
			{
				receiver.RegisterForCheckAppCompletedCallback(checkApplicationComplete);
				receiver.RegisterForAppDataCompletedCallback(getApplicationDataComplete);
				RegisterReceiver(receiver, new IntentFilter("GarteDor.MyServiceListenerReceiver.ApplicationData"));
			}

			BasePreferences l_pref = new BasePreferences(this);
			// The return value tells whether the service request was started. When it was not, no
			// callback is awaited and the screen moves on at once.
			bool inprocess = ServiceProxy.StartServiceToRetrieveApplicationDataFromServer(this,
							l_pref.GetSessionUID(),
							HTConsts.ApplicationID);

			if (!inprocess)
				setupUI();
		}

		protected override void OnPause()
		{
			base.OnPause();
			// This mirrors OnResume: the receiver is added and removed once per resume/pause
			// cycle.
			if (receiver != null)
			{
				receiver.UnRegisterAllCallbacks();
				UnregisterReceiver(receiver);
			}
		}

		/// <summary>
		/// Handles the application check result. Statuses not matched below do nothing and leave
		/// this screen open.
		/// </summary>
		private void checkApplicationComplete(int p_status, string p_message)
		{
			switch (p_status)
			{
				case (int)EnumApplicationState.NotRegistered:
					{
						var l_error = this.Resources.GetString(Resource.String.err_invalid_session);
						Common.MainModule.ProcessInvalidSession(this, l_error);
					}
					break;

				case (int)EnumApplicationState.Ok:
					{
						setupUI();
					}
					break;


				case (int)EnumApplicationState.Error:
					{
						// On Error the booking screen is still opened, and then the message is
						// shown.
						setupUI();
						ShowErrorMessage(p_message);
					}
					break;

				// The booking screen opens once the offer is answered: opening it first would finish
				// this screen and take the dialog with it.
				case (int)EnumApplicationState.NewVersionOptional:
					{
						var alert = new AlertDialog.Builder(this);
						alert.SetMessage(p_message);
						alert.SetPositiveButton(Resource.String.yes, (s, e) =>
						{
							ActivityMgr.GetFromGooglePlayStore(this);
							setupUI();
						});
						alert.SetNegativeButton(Resource.String.no, (s, e) =>
						{
							setupUI();
						});
						l_dlg = alert.Create();
						l_dlg.Show();
					}
					break;

				// A required update offers no way onward. Yes opens the store and leaves this
				// screen up; no closes it.
				case (int)EnumApplicationState.NewVersionRequire:
					{
						var alert = new AlertDialog.Builder(this);
						alert.SetMessage(p_message);
						alert.SetPositiveButton(Resource.String.yes, (s, e) =>
						{
							ActivityMgr.GetFromGooglePlayStore(this);
						});
						alert.SetNegativeButton(Resource.String.no, (s, e) =>
						{
							Finish();
						});
						l_dlg = alert.Create();
						l_dlg.Show();
					}
					break;
			}
		}

		private void getApplicationDataComplete(int p_status)
		{
			// An invalid session goes to the invalid-session screen; any other status goes on to the
			// booking screen.
			if (p_status == (int)EnumApplicationDataStatus.InvalidSession)
			{
				Common.MainModule.ProcessInvalidSession(this, this.Resources.GetString(Resource.String.err_invalid_session));
				return;
			}

			setupUI();
		}

		private void setupUI()
		{
			// Opens the call screen for the default service, passing its id as the service_id
			// extra. Any stored call for that service is reset first.
			var l_intent = new Intent(this, MainModule.GetCallActivity(this));
			var l_default = Core.Business.Operations.GetDefaultServiceInfo();
			l_intent.PutExtra("service_id", l_default.Id);

			var l_call = Core.Business.Operations.LoadCall(l_default.Id);
			if (l_call != null)
				l_call.ResetBeforeNewCall(true);

			AnimationUtility.StartActivityFromLeftToRight(this, l_intent);

			Finish();
		}

		protected void showTermOfUseActivity()
		{
			HTTermOfUseActivity.Show(this);
		}

		/// <summary>
		/// Opens this screen from another activity. ClearTop closes activities above an existing
		/// instance. The enter/exit animation pair is applied only when p_apply_anim is set, and
		/// the caller is finished only when p_finish_invoker is true.
		/// </summary>
		public static void Show(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit)
		{
			var l_intent = new Intent(p_activity, typeof(InitActivity));
			l_intent.AddFlags(ActivityFlags.ClearTop);
			p_activity.StartActivity(l_intent);

			if (p_apply_anim)
				p_activity.OverridePendingTransition(p_anim_enter, p_anim_exit);

			if (p_finish_invoker)
				p_activity.Finish();
		}
	}
}
