/*
 * Registers the screen as a location listener when it comes to the front and unregisters it when
 * it leaves. Each fix or provider event is written into fixed text views through one formatting
 * helper. The provider label first shows the chosen provider's name, then the latest fix's
 * provider or event.
 */
using System.Globalization;
using Android.App;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Widget;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// Shows the device's location fixes as they arrive (latitude, longitude, altitude, speed,
	/// accuracy, bearing and a count). Updates come from the best enabled provider while the
	/// screen is in front.
	/// </summary>
	[Activity(Label = "Debug", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DebugActivity : BaseActivity, ILocationListener
	{
		/// <summary>
		/// Assigned in OnResume; OnPause relies on it, since Android always resumes an activity
		/// before pausing it.
		/// </summary>
		LocationManager locationManager;
		/// <summary>
		/// Counts fixes since the activity was created. It is not reset on resume, so it keeps
		/// counting across pauses.
		/// </summary>
		int count;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_debug);
			setupActionBar();
		}

		protected override void OnResume()
		{
			base.OnResume();

			locationManager = (LocationManager)GetSystemService(LocationService);
			// An empty Criteria sets no requirement, so any enabled provider can be picked.
			string l_provider = locationManager.GetBestProvider(new Criteria(), true);
			FindViewById<TextView>(Resource.Id.textView1).Text = l_provider;
			// A minimum time and distance of 0 ask for every fix. Because the listener is
			// registered on the UI thread, the callbacks run there and may update views directly.
			locationManager.RequestLocationUpdates(l_provider, 0, 0, this);
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Stops the updates while the screen is hidden, matching the request made in OnResume.
			locationManager.RemoveUpdates(this);
		}

		public void OnLocationChanged(Location p_location)
		{
			count++;
			show(Resource.Id.textView1, "{0}", p_location.Provider);
			show(Resource.Id.lat, "Latitude: {0}", p_location.Latitude);
			show(Resource.Id.longx, "Longitude: {0}", p_location.Longitude);
			show(Resource.Id.alt, "Altitude: {0} m", p_location.Altitude);
			show(Resource.Id.speed, "Speed: {0} m/s", p_location.Speed);
			show(Resource.Id.acc, "Accuracy: {0} m", p_location.Accuracy);
			show(Resource.Id.bear, "Bearing: {0}°", p_location.Bearing);
			show(Resource.Id.count, "Fixes: {0}", count);
		}

		public void OnProviderDisabled(string p_provider)
		{
			show(Resource.Id.textView1, "{0} disabled", p_provider);
		}

		public void OnProviderEnabled(string p_provider)
		{
			show(Resource.Id.textView1, "{0} enabled", p_provider);
		}

		public void OnStatusChanged(string p_provider, Availability p_status, Bundle p_extras)
		{
			show(Resource.Id.textView1, "{0} {1}", p_provider, p_status);
		}

		void show(int p_id, string p_format, params object[] p_values)
		{
			// The invariant culture keeps a dot as the decimal point on every device, so 45.5
			// never shows as 45,5.
			FindViewById<TextView>(p_id).Text = string.Format(CultureInfo.InvariantCulture, p_format, p_values);
		}
	}
}
