/*
 * Request and response for sharing one reservation's trip; the request's two Guids and two strings
 * go out under keys "a" to "d", and the response adds nothing to BaseResponse.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Asks the server to share one reservation's trip with a phone number.
    /// </summary>
    public class ShareTripRequest
    {
        [JsonProperty("a")]
        public Guid SessionUID { get; set; }

        [JsonProperty("b")]
        public Guid ReservationUID { get; set; }

        /// <summary>
        /// The phone number is sent as given, with no format or country-code check.
        /// </summary>
        [JsonProperty("c")]
        public string Phone { get; set; }

        [JsonProperty("d")]
        public string LanguageCode { get; set; }

        public ShareTripRequest(Guid p_session_uid, Guid p_reservation_uid, string p_phone, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            Phone = p_phone;
            LanguageCode = p_language_code;
        }
    }

    public class ShareTripResponse : BaseResponse<EnumShareTripStatus>
    {
    }
}
