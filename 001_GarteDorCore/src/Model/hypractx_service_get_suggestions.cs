/*
 * Request carrying the session, the partly typed address text and a language code; its response
 * has only the base status, typed by EnumSuggestionsStatus.
 */
namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    /// <summary>
    /// The text typed so far, for which the server suggests addresses.
    /// </summary>
    public class SuggestionsRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        /// <summary>
        /// Serialized under the single-letter key b, like every field here, so renaming a property
        /// leaves the JSON unchanged.
        /// </summary>
        [JsonProperty("b")]
        public string Suggestion { get; set; }

        [JsonProperty("c")]
        public string LanguageCode { get; set; }

        public SuggestionsRequest(string p_session_uid, string p_suggestion, string p_language_code)
        {
            SessionUID = p_session_uid;
            Suggestion = p_suggestion;
            LanguageCode = p_language_code;
        }
    }

    public class SuggestionsResponse : BaseResponse<EnumSuggestionsStatus>
    {
    }
}
