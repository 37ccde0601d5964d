using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// Tells the user the session has expired; Close leaves the app, and the next start goes through
	/// registration.
	/// </summary>
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class InvalidSessionActivity : BaseActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_invalid_session);

			FindViewById(Resource.Id.btn).Click += (sender, e) => Finish();
		}
	}
}
