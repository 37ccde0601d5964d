using Android.App;
using Android.Content;
using Android.Provider;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.Common.Utility
{
	/// <summary>
	/// Starts the screens outside the booking flow: the store page, the location settings and the
	/// invalid-session screen.
	/// </summary>
	public static class ActivityMgr
	{
		/// <summary>
		/// Opens this app's page in the store through a market: link.
		/// </summary>
		public static void GetFromGooglePlayStore(Context p_context)
		{
			Intent l_intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + p_context.PackageName));
			p_context.StartActivity(l_intent);
		}

		public static void StartLocationSourceSettingsActivity(Context p_context)
		{
			p_context.StartActivity(new Intent(Settings.ActionLocationSourceSettings));
		}

		/// <summary>
		/// Forgets every stored preference (session and customer), so the next start goes through
		/// registration again, then replaces all open screens with InvalidSessionActivity.
		/// </summary>
		public static void ProcessInvalidSession(Activity p_activity)
		{
			new BasePreferences(p_activity).Clear();

			Intent l_intent = new Intent(p_activity, typeof(InvalidSessionActivity));
			l_intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
			p_activity.StartActivity(l_intent);
		}
	}
}
