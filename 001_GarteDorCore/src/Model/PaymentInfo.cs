/*
 * Payment method with French and English names and a sort order, listed in ApplicationDataResponse
 * under key "c".
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class PaymentInfo
    {
        #region Properties 

        [JsonProperty("id")]
        public Int32 ID { get; set; }

        [JsonProperty("fr")]
        public string NameFr { get; set; }

        [JsonProperty("en")]
        public string NameEn { get; set; }

        [JsonProperty("o")]
        public Int32 Order { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Lower-casing first makes "FR" and "Fr" pick NameFr; any other code falls back to NameEn,
        /// and a null code throws on ToLower.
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
