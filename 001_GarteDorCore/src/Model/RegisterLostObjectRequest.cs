/*
 * Request and response for reporting an object left behind on one reservation; the request's four
 * values go out under keys "a" to "d", and the response adds nothing to BaseResponse.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Reports an object left in the vehicle of one reservation.
    /// </summary>
    public class RegisterLostObjectRequest
    {
        [JsonProperty("a")]
        public Guid SessionUID { get; set; }

        [JsonProperty("b")]
        public Guid ReservationUID { get; set; }

        /// <summary>
        /// The user's description, sent as given with no length or empty check.
        /// </summary>
        [JsonProperty("c")]
        public string Content { get; set; }

        [JsonProperty("d")]
        public string LanguageCode { get; set; }

        public RegisterLostObjectRequest(Guid p_session_uid, Guid p_reservation_uid, string p_content, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            Content = p_content;
            LanguageCode = p_language_code;
        }
    }

    public class RegisterLostObjectResponse : BaseResponse<EnumRegisterLostObject>
    {
    }
}
