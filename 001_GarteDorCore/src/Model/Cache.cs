/*
 * Keeps process-wide copies of settings, addresses and two service URLs, so each is read from the
 * local tables only on first use. Each getter checks a static field and fills it from
 * TableKeyValue or TableAddress when it is empty. The reset and invalidate methods clear a field,
 * so the next read goes back to storage.
 */
using System;
using System.Collections.Generic;
using GarteDor.Core.DB;
using GarteDor.Core.Model;

namespace GarteDor.Core.Model
{
    public static class Cache
    {

        #region Singletons

        public static AppSettings AppSettings
        {
            get
            {
                if (appSettings == null)
                {
                    appSettings = TableKeyValue.GetAppSettings();
                }

                return appSettings;
            }
            private set
            {
                appSettings = value;
            }
        }

        /// <summary>
        /// Clearing the field makes the next AppSettings read reload from TableKeyValue, which is
        /// how newer settings stored there become visible.
        /// </summary>
        public static void ResetAppSettings()
        {
            appSettings = null;
        }


        /// <summary>
        /// The public setter lets callers replace the list outright; setting null makes the next
        /// read reload from TableAddress.
        /// </summary>
        public static List<AddressInfo> Addresses
        {
            get
            {
                if (addresses == null)
                {
                    addresses = TableAddress.GetAll();
                }

                return addresses;
            }
            set
            {
                addresses = value;
            }
        }

        #endregion

        #region Cache Properties

        public class Services
        {
            private static string serviceDispatchUrl;
            private static string serviceUrl;

            public static string GetServiceDispatchUrl()
            {
                // IsNullOrEmpty means an empty stored value triggers a reload on every call, not
                // only a null one.
                if (String.IsNullOrEmpty(serviceDispatchUrl))
                {
                    serviceDispatchUrl = TableKeyValue.GetServiceDispatchUrl();
                }

                return serviceDispatchUrl;
            }

            public static string GetServiceUrl()
            {
                if (String.IsNullOrEmpty(serviceUrl))
                {
                    serviceUrl = TableKeyValue.GetServiceUrl();
                }

                return serviceUrl;
            }

            public static void InvalidateServiceDispatchUrl()
            {
                serviceDispatchUrl = null;
            }

            public static void InvalidateServiceUrl()
            {
                serviceUrl = null;
            }

            /// <summary>
            /// Writes the URL to TableKeyValue first and then to the field, so after the write
            /// succeeds later reads come from memory.
            /// </summary>
            public static void PersistServiceUrl(string p_service_url)
            {
                TableKeyValue.SetServiceUrl(p_service_url);
                serviceUrl = p_service_url;
            }

        }

        #endregion

        #region Private properties

        private static AppSettings appSettings = null;
        private static List<AddressInfo> addresses = null;

        #endregion


    }
}
