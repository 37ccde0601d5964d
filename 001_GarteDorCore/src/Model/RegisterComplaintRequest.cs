/*
 * Request and response for filing a complaint against one reservation; Json.NET writes the request
 * under keys "a" to "d", and the response declares no members beyond BaseResponse.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Sends a complaint about one reservation.
    /// </summary>
    public class RegisterComplaintRequest
    {
        /// <summary>
        /// Unlike the string session ids of the other requests, this one is a Guid, which Json.NET
        /// writes in its text form.
        /// </summary>
        [JsonProperty("a")]
        public Guid SessionUID { get; set; }

        [JsonProperty("b")]
        public Guid ReservationUID { get; set; }

        [JsonProperty("c")]
        public string Complaint { get; set; }

        [JsonProperty("d")]
        public string LanguageCode { get; set; }

        public RegisterComplaintRequest(Guid p_session_uid, Guid p_reservation_uid, string p_complaint, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            Complaint = p_complaint;
            LanguageCode = p_language_code;
        }
    }

    public class RegisterComplaintResponse : BaseResponse<EnumRegisterComplaint>
    {
    }
}
