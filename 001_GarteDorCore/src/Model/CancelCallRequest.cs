/*
 * Builds the request to cancel a reservation from the session UID, reservation UID and language
 * code; CancelCallResponse adds nothing beyond the base status and message.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class CancelCallRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string ReservationUID { get; set; }

        [JsonProperty("c")]
        public string LanguageCode { get; set; }

        public CancelCallRequest(string p_session_uid, string p_reservation_uid, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            LanguageCode = p_language_code;
        }
    }

    public class CancelCallResponse : BaseResponse<EnumCancelCallStatus>
    {
    }
}
