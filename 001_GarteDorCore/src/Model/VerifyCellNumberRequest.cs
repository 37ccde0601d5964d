/*
 * Sends a cell number with its country code, the RegistrationUID and a verification code, plus the
 * OS and language. The reply returns an EnumVerifyCellStatus status together with CUID and SUID
 * strings.
 */
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using Newtonsoft.Json;
namespace GarteDor.Core.Model
{
    public class VerifyCellNumberRequest
    {
        [JsonProperty("a")]
        public string CountryCode { get; set; }

        [JsonProperty("b")]
        public string CellNumber { get; set; }

        [JsonProperty("c")]
        public string RegistrationUID { get; set; }

        [JsonProperty("d")]
        public string VerificationCode { get; set; }

        [JsonProperty("e")]
        public string Os { get; set; }

        [JsonProperty("f")] 
        public string LanguageCode { get; set; }
    }


    public class VerifyCellNumberResponse : BaseResponse<EnumVerifyCellStatus>
    {
        [JsonProperty("a")]
        public string CUID { get; set; }

        /// <summary>
        /// Session unique ID
        /// </summary>
        [JsonProperty("b")]
        public string SUID { get; set; }
    }
}
