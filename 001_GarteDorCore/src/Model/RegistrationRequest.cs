/*
 * Carries a new user's name, country code, cell number and language for registration; the response
 * returns a RegistrationUID string, a field that VerifyCellNumberRequest also carries.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class RegistrationRequest
    {
        [JsonProperty("a")]
        public string FirstName { get; set; }

        [JsonProperty("b")]
        public string LastName { get; set; }

        [JsonProperty("c")]
        public string CountryCode { get; set; }

        [JsonProperty("d")]
        public string CellNumber { get; set; }

        [JsonProperty("e")]
        public string Language { get; set; }
    }

    public class RegistrationResponse : BaseResponse<EnumRegistrationStatus>
    {
        [JsonProperty("a")]
        public string RegistrationUID { get; set; }
    }
}
