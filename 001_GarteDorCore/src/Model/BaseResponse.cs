/*
 * Generic reply envelopes that pair a status of type T with a message under "msg"; the V3 form
 * reads its status from "ss" instead of "s".
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    #region BaseResponse

    public class BaseResponse<T>
    {
        [JsonProperty("s")]
        public T Status { get; set; }

        [JsonProperty("msg")]
        public string Message { get; set; }

    }

    public class BaseResponseV3<T>
    {
        [JsonProperty("ss")]
        public T Status { get; set; }

        [JsonProperty("msg")]
        public string Message { get; set; }

    }


    #endregion BaseResponse
}
