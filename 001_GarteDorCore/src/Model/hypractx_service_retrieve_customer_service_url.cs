namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;


    /// <summary>
    /// Posted to the dispatch address to learn which server serves this position; the application
    /// code only picks the customer or enterprise path and is not sent.
    /// </summary>
    public class GetCustomerServiceUrlRequest
    {
        [JsonProperty("a")]
        public double Latitude { get; set; }

        [JsonProperty("b")]
        public double Longitude { get; set; }

        [JsonProperty("c")]
        public string AppVersion { get; set; }

        [JsonProperty("d")]
        public string Os { get; set; }

        [JsonProperty("e")]
        public string OsVersion { get; set; }

        [JsonProperty("f")]
        public string LanguageCode { get; set; }

        public GetCustomerServiceUrlRequest(double p_lat, double p_lon, string p_app_version, string p_os, string p_os_version, string p_language_code)
        {
            Latitude = p_lat;
            Longitude = p_lon;
            AppVersion = p_app_version;
            Os = p_os;
            OsVersion = p_os_version;
            LanguageCode = p_language_code;
        }
    }

    /// <summary>
    /// ServiceUrl is the base of every later action; WebUrl is the company's web site.
    /// </summary>
    public class GetCustomerServiceUrlResponse : BaseResponse<EnumGetCustomerServiceUrlStatus>
    {
        [JsonProperty("a")]
        public string ServiceUrl { get; set; }

        [JsonProperty("b")]
        public string WebUrl { get; set; }
    }
}
