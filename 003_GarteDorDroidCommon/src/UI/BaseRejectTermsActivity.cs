using Android.OS;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// Shown after the terms were rejected; its only way on is back to the terms, which the app's
	/// subclass opens.
	/// </summary>
	public abstract class BaseRejectTermsActivity : BaseActivity
	{
		protected abstract void OnBackToTermOfUseActivity();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_reject_terms);

			FindViewById(Resource.Id.btn).Click += (sender, e) => OnBackToTermOfUseActivity();
		}
	}
}
