using Android.App;
using Android.Gms.Maps.Model;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Interfaces;
using Java.Util;

namespace GarteDor.Droid.Common.Utility
{
	/// <summary>
	/// Server requests made for a screen, with the session stored on the device.
	/// </summary>
	public static class ServerProxy
	{
		/// <summary>
		/// Asks for the drivers around p_position with the call's other settings (service, vehicle,
		/// payments). The call itself is not changed; the answer goes to
		/// p_listener.OnAvailableVehiclesComplete.
		/// </summary>
		public static void CallServerForAvailableDriversForCurrentConfiguration(Activity p_activity, CallItem p_call, string p_application_id, LatLng p_position, IAvailableVehicles p_listener)
		{
			CallItem l_call = p_call.Clone();
			l_call.SrcLat = p_position.Latitude;
			l_call.SrcLon = p_position.Longitude;

			string l_session_uid = new BasePreferences(p_activity).GetSessionUID();
			new AvailableDrivers(l_session_uid, l_call, p_application_id, Locale.Default.Language).Start(null, p_listener);
		}
	}
}
