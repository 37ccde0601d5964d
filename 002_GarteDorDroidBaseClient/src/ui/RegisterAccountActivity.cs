/*
 * Screen that shows the account registration layout with the shared action bar and has no logic of
 * its own.
 */
using Android.App;
using GarteDor.Droid.Common.UI;
using Android.Content.PM;
using Android.OS;

namespace GarteDor.Droid.BaseClient.ui
{
	[Activity(Label = "Register account", ScreenOrientation = ScreenOrientation.Portrait)]
	public class RegisterAccountActivity : BaseActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_register_account);
			setupActionBar();
		}
	}
}
