/*
 * Estimate reply whose "a" key is parsed into a Guid request UID.
 */
using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class EstimationResponse : BaseResponse<EnumEstimationStatus>
    {
        [JsonProperty("a")]
        public Guid RequestUID { get; set; }
    }
}
