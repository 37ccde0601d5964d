/*
 * Request and response for mailing the terms of use; the request's three strings go out under keys
 * "a" to "c", and the response adds nothing to BaseResponse.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Asks the server to send the terms of use to Email.
    /// </summary>
    public class EmailTermsOfUseRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string Email { get; set; }

        [JsonProperty("c")]
        public string LanguageCode { get; set; }

        /// <summary>
        /// Every value is stored as given, with no check or trimming.
        /// </summary>
        public EmailTermsOfUseRequest(string p_session_uid, string p_email, string p_language_code)
        {
            SessionUID = p_session_uid;
            Email = p_email;
            LanguageCode = p_language_code;
        }
    }

    public class EmailTermsOfUseResponse : BaseResponse<EnumEmailTermsOfUseStatus>
    {
    }
}
