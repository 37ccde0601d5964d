using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// Shows the device's location fixes as they arrive (latitude, longitude, altitude, speed,
	/// accuracy, bearing and a count).
	/// </summary>
	[Activity(Label = "Debug", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DebugActivity : BaseActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_debug);
			setupActionBar();
		}

		protected override void OnResume()
		{
			base.OnResume();

			throw new NotImplementedException("DebugActivity: job J31");
		}
	}
}
