/*
 * Carries the app-wide settings block that ApplicationDataResponse delivers under key "g" and that
 * Cache.AppSettings loads lazily through TableKeyValue. Newtonsoft.Json reads and writes each
 * property under the short key in its JsonProperty attribute, so the key, not the property name,
 * fixes the wire format.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class AppSettings
    {
        #region Properties 

        [JsonProperty("a")]
        public int IntervalMultipleCallsStatus { get; set; }

        [JsonProperty("b")]
        public int IntervalSingleCallStatus { get; set; }

        [JsonProperty("c")]
        public int ShowProgressOnCheckCallStatus { get; set; }

        [JsonProperty("d")]
        public int LocationUpdateInterval { get; set; }

        [JsonProperty("e")]
        public int LocationUpdateDistance { get; set; }

        [JsonProperty("f")]
        public int MinutesBeforeStartCheckCallStatus { get; set; }

        [JsonProperty("i")]
        public int MinutesAfterCheckAppDataFromServer { get; set; }

        [JsonProperty("j")]
        public string AddressLocality { get; set; }

        [JsonProperty("n")]
        public string WebSiteUrl { get; set; }

        [JsonProperty("o")]
        public string Message { get; set; }

        [JsonProperty("p")]
        public string MessageBgColor { get; set; }

        [JsonProperty("q")]
        public string MessageForeColor { get; set; }

        /// <summary>
        /// MessageSize is the one fractional value here; every other numeric setting is a whole
        /// int.
        /// </summary>
        [JsonProperty("r")]
        public float MessageSize { get; set; }

        [JsonProperty("s")]
        public int AcceptTerms { get; set; }

        [JsonProperty("t")]
        public int HeartbeatInterval { get; set; }
       

        #endregion
    }
}
