/*
 * One vehicle marker for the map in AvailableDriversResponse, with its vignette, position, info
 * title and subtitle, and a numeric type.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class VehicleInfoForMap
    {
        #region Properties

        [JsonProperty("a")]
        public String Vignette { get; set; }

        [JsonProperty("b")]
        public Double Latitude { get; set; }

        [JsonProperty("c")]
        public Double Longitude { get; set; }

        [JsonProperty("d")]
        public String InfoTitle { get; set; }

        [JsonProperty("e")]
        public String InfoSubTitle { get; set; }

        [JsonProperty("f")]
        public Int16 Type { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// This is the only constructor and it takes parameters, so Newtonsoft.Json calls it when
        /// reading a vehicle. Parameters whose names match no JSON key get defaults, and the
        /// setters then fill the properties from keys "a" to "f".
        /// </summary>
        public VehicleInfoForMap(string p_vignette, double p_latitude, double p_longitude, string p_title, string p_sub_title, short p_type)
        {
            Vignette = p_vignette;
            Latitude = p_latitude;
            Longitude = p_longitude;
            InfoTitle = p_title;
            InfoSubTitle = p_sub_title;
            Type = p_type;
        }

        #endregion

    }
}
