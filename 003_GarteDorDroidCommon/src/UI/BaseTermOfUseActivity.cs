using System;
using Android.App;
using Android.OS;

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

			FindViewById(Resource.Id.btn_reject).Click += (sender, e) => OnRejectTerms();
			FindViewById(Resource.Id.btn_accept).Click += (sender, e) => acceptTerms();
			FindViewById(Resource.Id.btn_email).Click += (sender, e) => emailTerms();
		}

		void acceptTerms()
		{
			throw new NotImplementedException("BaseTermOfUseActivity: job J4");
		}

		void emailTerms()
		{
			throw new NotImplementedException("BaseTermOfUseActivity: job J5");
		}
	}
}
