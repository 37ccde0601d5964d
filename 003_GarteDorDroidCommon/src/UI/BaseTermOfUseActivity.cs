using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Dialogs;
using Java.Util;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// The terms of use with accept, reject and e-mail buttons; the app's subclass decides where
	/// accepting and rejecting lead.
	/// </summary>
	public abstract class BaseTermOfUseActivity : BaseActivity
	{
		protected abstract void OnAfterAcceptTerms(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit);
		protected abstract void OnRejectTerms();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_termofuse);
			setupActionBar(false);

			// The terms are a page of the operator's site (known since the service address lookup),
			// in the device language.
			Uri l_site;
			if (Uri.TryCreate(Cache.AppSettings.WebSiteUrl, UriKind.Absolute, out l_site))
				FindViewById<WebView>(Resource.Id.webView).LoadUrl(new Uri(l_site, "/mobilepages/termsofuse.aspx?lng=" + Locale.Default.Language).ToString());

			// Accept stays disabled until the box confirming the terms were read is ticked.
			View l_accept = FindViewById(Resource.Id.btn_accept);
			l_accept.Enabled = false;
			FindViewById<CheckBox>(Resource.Id.chk).CheckedChange += (sender, e) => l_accept.Enabled = e.IsChecked;

			FindViewById(Resource.Id.btn_reject).Click += (sender, e) => OnRejectTerms();
			l_accept.Click += (sender, e) => acceptTerms();
			FindViewById(Resource.Id.btn_email).Click += (sender, e) => emailTerms();
		}

		/// <summary>
		/// Tells the server the terms are accepted; once it agrees, the acceptance is kept locally
		/// and the subclass goes on, finishing this screen.
		/// </summary>
		void acceptTerms()
		{
			ShowProgress(Resource.String.msg_contacting_server);
			string l_version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
			new AcceptTermsAndConditions(new BasePreferences(this).GetSessionUID(), Locale.Default.Language, Consts.OsName, Build.VERSION.Release, l_version)
				.Start(null, onAcceptTermsComplete);
		}

		void onAcceptTermsComplete(Task<AcceptTermsAndConditionsResponse> p_task)
		{
			RunOnUiThread(() =>
			{
				HideProgress();
				if (p_task.IsFaulted || p_task.Result == null)
				{
					ShowErrorMessage(Resources.GetString(Resource.String.err_internal_error));
					return;
				}

				switch (p_task.Result.Status)
				{
					case EnumAcceptTermsAndConditionsStatus.Ok:
						DBManager.SetAcceptTermsAndCondition();
						Cache.ResetAppSettings();
						OnAfterAcceptTerms(this, true, false, 0, 0);
						break;
					case EnumAcceptTermsAndConditionsStatus.InvalidSession:
						MainModule.ProcessInvalidSession(this, p_task.Result.Message);
						break;
					default:
						ShowErrorMessage(p_task.Result.Message);
						break;
				}
			});
		}

		/// <summary>
		/// The dialog reports the server's answer itself.
		/// </summary>
		void emailTerms()
		{
			new EmailDialog(this, null).Show();
		}
	}
}
