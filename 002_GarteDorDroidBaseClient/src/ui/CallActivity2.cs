using Android.App;
using Android.Content.PM;
using GarteDor.Droid.Common.Services;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// The booking screen with the map, chosen when Google Play services are available.
	/// </summary>
	[Activity(Label = "@string/activity_title_call_taxi", ScreenOrientation = ScreenOrientation.Portrait)]
	public class CallActivity2 : HTBaseCallActivity
	{
		/// <summary>
		/// Starts the location service and, once bound, its updates: each fix then refreshes the
		/// cached device location (SingletonLastKnownLocation) and lastKnownLocation. A booking screen
		/// opened before left its listener on the service; stopping the service first drops it.
		/// </summary>
		protected override void prepareLocation()
		{
			LocationServiceSingleton.Instance.Stop();
			LocationServiceSingleton.Instance.LocationServiceConnected += (sender, e) =>
			{
				var l_service = ((LocationServiceBinder)e.Binder).Service;
				l_service.LocationChanged += (s, l) => lastKnownLocation = l.Location;
				l_service.StartLocationUpdates();
			};
			LocationServiceSingleton.Instance.Start();
		}
	}
}
