/*
 * Request and response for rating one reservation; the request is written under keys "a" to "d",
 * and the response declares no members beyond BaseResponse.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// The user's ratings of one reservation, sent as given.
    /// </summary>
    public class SetEvaluationOnReservationRequest
    {
        [JsonProperty("a")]
        public Guid SessionUID { get; set; }

        [JsonProperty("b")]
        public Guid ReservationUID { get; set; }

        [JsonProperty("c")]
        public int[] Evaluations { get; set; }

        [JsonProperty("d")]
        public string LanguageCode { get; set; }

        /// <summary>
        /// The evaluations array is kept by reference, so changes the caller makes to it before
        /// serialization show up in the sent body.
        /// </summary>
        public SetEvaluationOnReservationRequest(Guid p_session_uid, Guid p_reservation_uid, int[] p_evaluations, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            Evaluations = p_evaluations;
            LanguageCode = p_language_code;
        }
    }

    public class SetEvaluationOnReservationResponse : BaseResponse<EnumSetEvaluationOnReservation>
    {
    }
}
