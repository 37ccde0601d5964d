/*
 * Carries the terms-acceptance call both ways: Json.NET writes the request's five strings under
 * one-letter keys, and the response declares no members of its own beyond what BaseResponse gives
 * for EnumAcceptTermsAndConditionsStatus.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Tells the server the user accepted the terms, with the device fields CheckApplicationRequest
    /// also sends.
    /// </summary>
    public class AcceptTermsAndConditionsRequest
    {
        /// <summary>
        /// Keys follow declaration order from "a" to "e"; renaming a property leaves the JSON
        /// unchanged, but changing a letter does not.
        /// </summary>
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string LanguageCode { get; set; }

        [JsonProperty("c")]
        public string Os { get; set; }

        [JsonProperty("d")]
        public string OsVersion { get; set; }

        [JsonProperty("e")]
        public string AppVersion { get; set; }

        public AcceptTermsAndConditionsRequest(string p_session_uid, string p_language_code, string p_os, string p_os_version, string p_app_version)
        {
            SessionUID = p_session_uid;
            LanguageCode = p_language_code;
            Os = p_os;
            OsVersion = p_os_version;
            AppVersion = p_app_version;
        }
    }

    public class AcceptTermsAndConditionsResponse : BaseResponse<EnumAcceptTermsAndConditionsStatus>
    {
    }
}
