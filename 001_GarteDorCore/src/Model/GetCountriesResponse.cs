using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Answer to the GET of the country list: three arrays read in parallel, one country per index.
    /// </summary>
    public class GetCountriesResponse : BaseResponse<EnumGetCountriesStatus>
    {
        [JsonProperty("a")]
        public string[] Names { get; set; }

        [JsonProperty("b")]
        public string[] IsoCodes { get; set; }

        [JsonProperty("c")]
        public string[] Codes { get; set; }
    }
}
