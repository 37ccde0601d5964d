using System;
using Android.App;
using Android.Content.PM;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// The booking screen used when the Google Play services check fails.
	/// </summary>
	[Activity(Label = "@string/activity_title_call_taxi", ScreenOrientation = ScreenOrientation.Portrait)]
	public class CallActivity : HTBaseCallActivity
	{
		protected override void prepareLocation()
		{
			throw new NotImplementedException("CallActivity: job J7");
		}
	}
}
