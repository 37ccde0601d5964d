/*
 * Holds one saved address with its latitude and longitude; Cache.Addresses and
 * ApplicationDataResponse both carry lists of it.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class AddressInfo
    {
        [JsonProperty("a")]
        public string Address { get; set; }

        [JsonProperty("b")]
        public double Latitude { get; set; }

        [JsonProperty("c")]
        public double Longitude{ get; set; }
    }
}
