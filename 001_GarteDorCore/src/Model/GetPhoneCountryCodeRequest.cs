using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Asks for the dialing code of a country; the phone number itself is not sent.
    /// </summary>
    public class GetPhoneCountryCodeRequest
    {
        [JsonProperty("a")]
        public string CountryCode { get; set; }

        [JsonProperty("b")]
        public string LanguageCode { get; set; }

        public GetPhoneCountryCodeRequest(string p_country_code, string p_language_code)
        {
            CountryCode = p_country_code;
            LanguageCode = p_language_code;
        }
    }

    /// <summary>
    /// Carries only status and message.
    /// </summary>
    public class GetPhoneCountryCodeResponse : BaseResponse<EnumGetPhoneCountryCodeStatus>
    {
    }
}
