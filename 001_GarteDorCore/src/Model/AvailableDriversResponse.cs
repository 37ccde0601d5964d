/*
 * Answers an available-drivers query: besides the inherited status and message, it brings the
 * vehicles to plot, a map zoom and a service URL string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class AvailableDriversResponse : BaseResponse<EnumAvailableDriversStatus>
    {

        #region Public Properties
        [JsonProperty("a")]
        public List<VehicleInfoForMap> Vehicles { get; set; }

        [JsonProperty("b")]
        public float MapZoom { get; set; }

        [JsonProperty("c")]
        public String ServiceUrl { get; set; }

        #endregion
    }

}
