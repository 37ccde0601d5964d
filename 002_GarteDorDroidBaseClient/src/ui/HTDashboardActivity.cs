using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Dialogs;
using GarteDor.Droid.Common.UI;
using GarteDor.Droid.Common.Utility;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// The services grid with the my-calls and suggestions buttons. Choosing a service opens the
	/// booking screen for it.
	/// </summary>
	[Activity(Label = "@string/activity_title_dashboard", ScreenOrientation = ScreenOrientation.Portrait)]
	public class HTDashboardActivity : BaseActivity, IServiceChangeListener
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_dashboard);
			setupActionBar();

			FindViewById(Resource.Id.btn_my_calls).Click += (sender, e) =>
			{
				// The app id extra tells the status screen which application's calls to show.
				Intent l_intent = new Intent(this, typeof(CallsStatusActivityV2));
				l_intent.PutExtra("app_id", HTConsts.ApplicationID);
				AnimationUtility.StartActivityFromBottomToTop(this, l_intent);
			};
			FindViewById(Resource.Id.btn_suggest).Click += (sender, e) => showSuggestions();
		}

		/// <summary>
		/// ClearTop replaces the booking screen still open below with one for the chosen service.
		/// A phone or feedback service opens its dialog here; a form this version does not know
		/// asks for an upgrade.
		/// </summary>
		public void OnServiceSelected(ServiceInfo p_service)
		{
			switch (p_service.Form)
			{
				case EnumFormType.HTTaxi:
					break;
				case EnumFormType.CallForm:
					new CallDialog(this, p_service.Id).Show();
					return;
				case EnumFormType.FeedbackForm:
					new FeedbackDialog(this, p_service.Id).Show();
					return;
				default:
					Common.MainModule.AskUpgradeApplication(this);
					return;
			}

			Intent l_intent = new Intent(this, MainModule.GetCallActivity(this));
			l_intent.PutExtra("service_id", p_service.Id);
			l_intent.AddFlags(ActivityFlags.ClearTop);
			StartActivity(l_intent);
			Finish();
		}

		public void OnSelectedServiceNotFound(string p_service_name)
		{
			Toast.MakeText(this, string.Format(this.Resources.GetString(Resource.String.msg_service_not_found), p_service_name), ToastLength.Short).Show();
		}

		/// <summary>
		/// The dialog leaves the server's answer to this callback: it closes with the answer's
		/// message as a toast, or goes to the invalid-session screen.
		/// </summary>
		void showSuggestions()
		{
			SuggestionsDialog l_dialog = null;
			l_dialog = new SuggestionsDialog(this, p_task => RunOnUiThread(() =>
			{
				l_dialog.Dismiss();
				if (p_task.IsFaulted || p_task.Result == null)
					Toast.MakeText(this, Common.Resource.String.err_internal_error, ToastLength.Short).Show();
				else if (p_task.Result.Status == EnumSuggestionsStatus.InvalidSession)
					Common.MainModule.ProcessInvalidSession(this, p_task.Result.Message);
				else
					Toast.MakeText(this, p_task.Result.Message, ToastLength.Short).Show();
			}));
			l_dialog.Show();
		}

		public static void Show(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit)
		{
			var l_intent = new Intent(p_activity, typeof(HTDashboardActivity));
			p_activity.StartActivity(l_intent);

			if (p_apply_anim)
				p_activity.OverridePendingTransition(p_anim_enter, p_anim_exit);

			if (p_finish_invoker)
				p_activity.Finish();
		}
	}
}
