using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Asks for the labels of a feedback service's form, in the given language.
    /// </summary>
    public class GetFeedbackServiceFormTypeLabelsRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public int ServiceId { get; set; }

        [JsonProperty("c")]
        public string Language { get; set; }

        public GetFeedbackServiceFormTypeLabelsRequest(string p_session_uid, int p_service_id, string p_language)
        {
            SessionUID = p_session_uid;
            ServiceId = p_service_id;
            Language = p_language;
        }
    }

    /// <summary>
    /// Texts of the feedback form; an empty Description, Hint or DefaultValue leaves the layout's
    /// own.
    /// </summary>
    public class GetFeedbackServiceFormTypeLabelsResponse : BaseResponse<EnumGetFeedbackServiceFormTypeLabels>
    {
        [JsonProperty("a")]
        public string Title { get; set; }

        [JsonProperty("b")]
        public string Description { get; set; }

        [JsonProperty("c")]
        public string Hint { get; set; }

        [JsonProperty("d")]
        public string DefaultValue { get; set; }
    }
}
