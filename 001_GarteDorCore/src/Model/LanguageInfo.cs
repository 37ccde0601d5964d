/*
 * Language entry filled from a TableLanguage row, with a French and an English name.
 */
#region

using System;
using GarteDor.Core.DB;
using Newtonsoft.Json;

#endregion

namespace GarteDor.Core.Model
{
    public class LanguageInfo
    {
        #region Properties

        [JsonProperty("a")]
        public string Id { get; set; }

        [JsonProperty("b")]
        public string NameFr { get; set; }

        [JsonProperty("c")]
        public string NameEn { get; set; }

        #endregion

        public void Load(TableLanguage p_language)
        {
            Id = p_language.Id;
            NameFr = p_language.NameFr;
            NameEn = p_language.NameEn;
        }

        /// <summary>
        /// Only "fr" in any letter case returns NameFr; every other code, such as "en" or "de",
        /// returns NameEn, and a null code throws.
        /// </summary>
        public string GetName(string p_language)
        {
            if (p_language.Equals("fr", StringComparison.OrdinalIgnoreCase))
                return NameFr;

            return NameEn;
        }
    }
}
