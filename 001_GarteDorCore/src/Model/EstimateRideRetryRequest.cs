/*
 * Asks again for a ride estimate identified by an earlier distance request UID; its members are
 * public fields, which Newtonsoft.Json serializes just as it does properties.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class EstimateRideRetryRequest
    {
        [JsonProperty("a")]
        public string SessionUID;

        [JsonProperty("b")]
        public string DistanceRequestUID;

        [JsonProperty("c")]
        public string LanguageCode;

        public EstimateRideRetryRequest(string p_session_uid, string p_distance_request_uid, string p_language_code)
        {
            SessionUID = p_session_uid;
            DistanceRequestUID = p_distance_request_uid;
            LanguageCode = p_language_code;
        }
    }
}
