using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Built empty and filled by MyCalls; both my-calls actions post it.
    /// </summary>
    public class MyCallsRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string LanguageCode { get; set; }
    }

    /// <summary>
    /// The customer's rides, one Call per row of the my-calls list.
    /// </summary>
    public class MyCallsResponse : BaseResponse<EnumMyCallsStatus>
    {
        [JsonProperty("a")]
        public List<Call> Calls { get; set; }
    }

    /// <summary>
    /// Answer of the second my-calls action; its status travels under "ss", as BaseResponseV3
    /// describes.
    /// </summary>
    public class MyCallsResponseV2 : BaseResponseV3<EnumMyCallsStatus>
    {
    }

    /// <summary>
    /// One ride as the my-calls list shows it; the server sends Service and Status as display text.
    /// </summary>
    public class Call
    {
        [JsonProperty("a")]
        public string ReservationUID { get; set; }

        /// <summary>
        /// Null for an immediate ride, which the list shows as "now".
        /// </summary>
        [JsonProperty("b")]
        public DateTime? Date { get; set; }

        [JsonProperty("c")]
        public string Service { get; set; }

        /// <summary>
        /// Pickup address; an empty one hides its line, so the server sends "" rather than null.
        /// </summary>
        [JsonProperty("d")]
        public string From { get; set; }

        [JsonProperty("e")]
        public string Status { get; set; }
    }
}
