/*
 * Links a service ID to a vehicle type ID, with ShowElectric, ShowHybrid and ShowGaz int flags for
 * that pairing, delivered under key "e" in ApplicationDataResponse.
 */
#region

using GarteDor.Core.DB;
using Newtonsoft.Json;

#endregion

namespace GarteDor.Core.Model
{
    public class ServiceVehicleTypeInfo
    {
        #region Properties

        [JsonProperty("a")]
        public int ServiceId { get; set; }

        [JsonProperty("b")]
        public int VehicleTypeId { get; set; }

        [JsonProperty("c")]
        public int ShowElectric { get; set; }

        [JsonProperty("d")]
        public int ShowHybrid { get; set; }

        [JsonProperty("e")]
        public int ShowGaz { get; set; }

        #endregion
    }
}
