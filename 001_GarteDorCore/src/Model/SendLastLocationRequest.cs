using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// The device's last fix and what reported it; the server answers with a bare integer, so
    /// there is no response class.
    /// </summary>
    public class SendLastLocationRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string Source { get; set; }

        [JsonProperty("c")]
        public GpsLocation Location { get; set; }

        public SendLastLocationRequest(string p_session_uid, string p_source, GpsLocation p_location)
        {
            SessionUID = p_session_uid;
            Source = p_source;
            Location = p_location;
        }
    }
}
