using System;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    /// <summary>
    /// Answer to GetSession, whose request body is the bare cell UID; SessionUID goes with every
    /// later request.
    /// </summary>
    public class GetSessionResponse : BaseResponse<EnumGetSessionStatus>
    {
        [JsonProperty("a")]
        public Guid SessionUID { get; set; }
    }
}
