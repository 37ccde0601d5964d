/*
 * Resolves which service and website URLs the app should use, based on location, app and OS
 * details and the application code. When the server answers Ok, each URL is compared with the one
 * stored in the key-value table and overwritten if it differs. Any change clears the cached app
 * settings and resets the last application data update mark. The method returns Ok, the server's
 * other status, or Error when there was no response.
 */
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using System;

namespace GarteDor.Core.Business
{
    public class ServiceUrl
    {
        private GetCustomerServiceUrlRequest request;
        /// <summary>
        /// Kept apart from the request because it only selects which server endpoint Start calls.
        /// </summary>
        private string applicationCode;

        public ServiceUrl(double p_lat, double p_lon, string p_app_version, string p_os, string p_os_version, string p_application_code, string p_language_code)
        {
            this.request = new GetCustomerServiceUrlRequest(p_lat, p_lon, p_app_version, p_os, p_os_version, p_language_code);
            this.applicationCode = p_application_code;
        }

        public EnumGetCustomerServiceUrlStatus Start(Action<Exception> loggerAction = null)
        {
            GetCustomerServiceUrlResponse l_response = null;

            MobileClientProxy l_proxy = new MobileClientProxy(loggerAction);

            // Only "HT" and "HE" are accepted; any other code, including null, throws before any
            // network call is made.
            switch(applicationCode)
            {
                case "HT": l_response = l_proxy.GetCustomerServiceUrlSync(request); break;
                case "HE": l_response = l_proxy.GetEnterpriseServiceUrlSync(request); break;
                default: throw new Exception("Application code not supported...");
            }

            if (l_response != null && l_response.Status == EnumGetCustomerServiceUrlStatus.Ok)
            {
                // Set when either URL changes, so the update mark is reset once at the end even if
                // both URLs changed.
                bool l_cache_reset_needed = false;

                using (SQLiteConnection l_connection = DBManager.GetConnection())
                {
                    string l_service_url = TableKeyValue.GetServiceUrl(l_connection);

                    // For example, a stored URL that differs from the response is overwritten and
                    // the settings cache is cleared; an equal one leaves the database untouched.
                    if (!l_service_url.Equals(l_response.ServiceUrl))
                    {
                        TableKeyValue.SetServiceUrl(l_connection, l_response.ServiceUrl);
                        Cache.ResetAppSettings();
                        l_cache_reset_needed = true;
                    }

                    // The website URL is checked on its own, so the cache can be reset a second
                    // time here if both URLs changed.
                    string l_web_url = TableKeyValue.GetWebSiteUrl(l_connection);
                    if (!l_web_url.Equals(l_response.WebUrl))
                    {
                        TableKeyValue.SetWebSiteUrl(l_connection, l_response.WebUrl);
                        Cache.ResetAppSettings();
                        l_cache_reset_needed = true;
                    }
                    
                    if (l_cache_reset_needed)
                    {
                        TableKeyValue.ResetLastApplicationDataUpdate(l_connection);
                    }
                }

                // On this path Ok is returned even if nothing changed locally.
                return EnumGetCustomerServiceUrlStatus.Ok;
            }

            // No response (network or server failure) is reported as an error.
            return l_response != null ? l_response.Status : EnumGetCustomerServiceUrlStatus.Error;
        }
    }
}
