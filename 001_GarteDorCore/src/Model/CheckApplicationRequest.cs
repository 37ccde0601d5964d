/*
 * Describes the running app and device so the server can check them. It sends the session, the
 * language, the app and OS versions, the device, the manufacturer, the last settings update and
 * the application ID. CheckApplicationResponse returns a status and a SettingsUpdateDate string.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class CheckApplicationRequest
    {
        #region Propriétés

        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string LanguageCode { get; set; }

        [JsonProperty("c")]
        public string AppVersion { get; set; }

        [JsonProperty("d")]
        public string OsVersion { get; set; }

        [JsonProperty("e")]
        public string SettingsLastUpdate { get; set; }

        [JsonProperty("f")]
        public string Device { get; set; }

        /// <summary>
        /// The attribute sets each key, not the declaration order, so Manufacturer's "i" sitting
        /// before "g" and "h" does not change any key.
        /// </summary>
        [JsonProperty("i")]
        public string Manufacturer { get; set; }

        [JsonProperty("g")]
        public string Os { get; set; }

        [JsonProperty("h")]
        public string ApplicationId { get; set; }

        #endregion

        #region Construteur du Object

        /// <summary>
        /// The argument order differs from the property order: p_os comes before p_os_version, and
        /// p_settings_last_update comes before p_application_id, so positional callers must follow
        /// this signature.
        /// </summary>
        public CheckApplicationRequest(string p_session_uid, string p_language_code, string p_app_version, string p_os, 
            string p_os_version, string p_device, string p_manufacturer, string p_settings_last_update, string p_application_id)
        {
            SessionUID = p_session_uid;
            AppVersion = p_app_version;
            Os = p_os;
            OsVersion = p_os_version;
            LanguageCode = p_language_code;
            SettingsLastUpdate = p_settings_last_update;
            Device = p_device;
            Manufacturer = p_manufacturer;
            ApplicationId = p_application_id;
        }

        #endregion
    }

    public class CheckApplicationResponse : BaseResponse<EnumCheckApplicationStatus>
    {
        [JsonProperty("a")]
        public string SettingsUpdateDate { get; set; }
    }
}
