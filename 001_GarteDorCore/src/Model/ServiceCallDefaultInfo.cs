/*
 * Default service, vehicle type, vehicle configuration and payment IDs for a call, delivered under
 * key "i" in ApplicationDataResponse.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class ServiceCallDefaultInfo
    {
        #region Properties 

        [JsonProperty("a")]
        public int ServiceId { get; set; }

        [JsonProperty("b")]
        public int VehicleTypeId { get; set; }

        [JsonProperty("c")]
        public int VehicleConfigurationId { get; set; }

        [JsonProperty("d")]
        public int[] PaymentIDs { get; set; }

        #endregion

    }
}
