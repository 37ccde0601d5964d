using Android.Content;
using GarteDor.Core.Business;
using GarteDor.Droid.Common.Services;

namespace GarteDor.Droid.Common.Utility
{
	/// <summary>
	/// Starts the background services. Each starter returns whether the service was started; the
	/// result of its work comes later by broadcast.
	/// </summary>
	public static class ServiceProxy
	{
		/// <summary>
		/// ServiceUrlService reads the application id from the "app_id" extra.
		/// </summary>
		public static bool StartServiceToRetrieveCustomerServiceUrl(Context p_context, string p_application_id)
		{
			Intent l_intent = new Intent(p_context, typeof(ServiceUrlService));
			l_intent.PutExtra("app_id", p_application_id);
			return p_context.StartService(l_intent) != null;
		}

		public static bool StartServiceToRetrieveCountries(Context p_context)
		{
			return p_context.StartService(new Intent(p_context, typeof(GetCountriesService))) != null;
		}

		public static bool StartServiceToRetrieveLastKnownLocation(Context p_context)
		{
			return p_context.StartService(new Intent(p_context, typeof(LastKnownLocationService))) != null;
		}

		/// <summary>
		/// Nothing is started, and false is returned, while the last download is more recent than
		/// the settings allow (Operations.CanRetrieveApplicationDataFromServer).
		/// </summary>
		public static bool StartServiceToRetrieveApplicationDataFromServer(Context p_context, string p_session_uid, string p_application_id)
		{
			if (!Operations.CanRetrieveApplicationDataFromServer())
				return false;

			Intent l_intent = new Intent(p_context, typeof(ApplicationDataService));
			l_intent.PutExtra("sid", p_session_uid);
			l_intent.PutExtra("app_id", p_application_id);
			return p_context.StartService(l_intent) != null;
		}
	}
}
