using Android.App;
using Android.Content.PM;
using Android.Locations;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// The booking screen used when the Google Play services check fails.
	/// </summary>
	[Activity(Label = "@string/activity_title_call_taxi", ScreenOrientation = ScreenOrientation.Portrait)]
	public class CallActivity : HTBaseCallActivity
	{
		/// <summary>
		/// Takes the last fix of the best enabled provider; lastKnownLocation stays null when there is
		/// none.
		/// </summary>
		protected override void prepareLocation()
		{
			LocationManager l_manager = (LocationManager)GetSystemService(LocationService);
			string l_provider = l_manager.GetBestProvider(new Criteria(), true);
			if (l_provider != null)
				lastKnownLocation = l_manager.GetLastKnownLocation(l_provider);
		}
	}
}
