/*
 * Vehicle type with French and English names and a position, delivered under key "a" in
 * ApplicationDataResponse.
 */
#region

using System;
using Newtonsoft.Json;

#endregion

namespace GarteDor.Core.Model
{
    public class VehicleTypeInfo
    {
        #region Properties

        [JsonProperty("a")]
        public Int32 Id { get; set; }

        [JsonProperty("b")]
        public string NameFr { get; set; }

        [JsonProperty("c")]
        public string NameEn { get; set; }

        [JsonProperty("d")]
        public Int32 Position { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Lower-casing first makes any casing of "fr" return NameFr; other codes get NameEn, and a
        /// null code throws.
        /// </summary>
        public string GetName(string p_language_code)
        {
            string l_name = p_language_code.ToLower();

            if (l_name == "fr")
            {
                return NameFr;
            }
            else
            {
                return NameEn;
            }
        }

        #endregion
    }
}
