/*
 * Vehicle configuration with English and French descriptions, its vehicle type, service and sort
 * order, filled from a TableVehicleConfiguration row by Load.
 */
#region

using System;
using GarteDor.Core.DB;
using Newtonsoft.Json;

#endregion

namespace GarteDor.Core.Model
{
    public class VehicleConfigurationInfo
    {
        #region Properties

        [JsonProperty("a")]
        public int Id { get; set; }

        [JsonProperty("b")]
        public string DescriptionEn { get; set; }

        [JsonProperty("c")]
        public string DescriptionFr { get; set; }

        [JsonProperty("d")]
        public int VehicleTypeId { get; set; }

        [JsonProperty("e")]
        public int Order { get; set; }

        [JsonProperty("f")]
        public int ServiceId { get; set; }

        #endregion

        #region Methods

        public void Load(TableVehicleConfiguration p_vehicle)
        {
            Id = p_vehicle.Id;

            ServiceId = p_vehicle.ServiceId;

            DescriptionEn = p_vehicle.DescriptionEn;

            DescriptionFr = p_vehicle.DescriptionFr;

            // The row's TypeId feeds VehicleTypeId, which goes out under key "d".
            VehicleTypeId = p_vehicle.TypeId;

            Order = p_vehicle.Order;
        }

        /// <summary>
        /// Lower-cases the code, so "FR" returns DescriptionFr; any other code returns
        /// DescriptionEn, and a null code throws.
        /// </summary>
        public string GetDescription(string p_language)
        {
            string l_lang = p_language.ToLower();

            if (l_lang == "fr") return DescriptionFr;

            return DescriptionEn;
        }

        #endregion
    }
}
