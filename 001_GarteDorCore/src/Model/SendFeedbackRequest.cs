/*
 * Request and response for sending feedback text to one service; Json.NET writes the request under
 * keys "a" to "d", and the response adds nothing to BaseResponse.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// The text the user wrote in a feedback service's form.
    /// </summary>
    public class SendFeedbackRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public int ServiceId { get; set; }

        [JsonProperty("c")]
        public string Feedback { get; set; }

        /// <summary>
        /// Named Language rather than LanguageCode, but it still goes out under key "d".
        /// </summary>
        [JsonProperty("d")]
        public string Language { get; set; }

        public SendFeedbackRequest(string p_session_uid, int p_service_id, string p_feedback, string p_language)
        {
            SessionUID = p_session_uid;
            ServiceId = p_service_id;
            Feedback = p_feedback;
            Language = p_language;
        }
    }

    public class SendFeedbackResponse : BaseResponse<EnumSendFeedback>
    {
    }
}
