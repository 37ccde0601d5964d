/*
 * Chooses which call screen type to open depending on whether Google Play services are connected,
 * and resolves the device phone number with its country code. The number comes from the saved
 * registration when asked and present, otherwise from the SIM through the telephony service.
 */
using Android.App;
using Android.Views;
using GarteDor.Core;
using GarteDor.Droid.BaseClient.Utility;
using Android.Telephony;
using Android.Content;


namespace GarteDor.Droid
{
    public class MainModule
    {

        public static System.Type GetCallActivity(Activity p_activity)
        {

            if (Common.MainModule.IsGooglePlayServicesConnected(p_activity))
            {
                return typeof(BaseClient.ui.CallActivity2);
            }
            else
            {
                return typeof(BaseClient.ui.CallActivity);
            }
        }
        /// <summary>
        /// The out country code is assigned on both paths, so it always comes from the same source
        /// as the returned number.
        /// </summary>
        public static string GetPhoneNumber(bool p_check_pref_first, Activity p_activity, out string p_sim_country_code)
        {
            TelephonyManager telMngr;

            if (p_check_pref_first)
            {
                MyPreferences preference = new MyPreferences(p_activity);
                string phone = preference.GetRegisteredPhone();
                // An empty saved phone falls through to the SIM lookup rather than returning a
                // blank number.
                if (!string.IsNullOrEmpty(phone))
                {
                    p_sim_country_code = preference.GetRegisteredCountryCode();
                    return phone;
                }
            }

            telMngr = (TelephonyManager)p_activity.GetSystemService(Context.TelephonyService);
            p_sim_country_code = telMngr.SimCountryIso;
            return telMngr.Line1Number;
        }

    }
}
