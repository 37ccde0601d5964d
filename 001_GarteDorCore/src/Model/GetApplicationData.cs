/*
 * Requests and returns the reference data the app works from: vehicle types, vehicle
 * configurations, payments, services, service-vehicle links, languages, default calls, settings
 * and addresses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarteDor.Core.Model
{
    public class ApplicationDataRequest
    {
        [JsonProperty("a")]
        public string SessionUID;

        [JsonProperty("b")]
        public string LanguageCode;

        [JsonProperty("c")]
        public string ApplicationID;

        /// <summary>
        /// The parameters take the application ID before the language code, the reverse of the key
        /// order, so positional callers must match this signature.
        /// </summary>
        public ApplicationDataRequest(string p_session_uid, string p_application_id, string p_language_code)
        {
            SessionUID = p_session_uid;
            ApplicationID = p_application_id;
            LanguageCode = p_language_code;
        }
    }

    public class ApplicationDataResponse : BaseResponse<EnumApplicationDataStatus>
    {
        [JsonProperty("a")]
        public List<VehicleTypeInfo> VehicleTypes { get; set; }

        [JsonProperty("b")]
        public List<VehicleConfigurationInfo> Vehicles { get; set; }

        [JsonProperty("c")]
        public List<PaymentInfo> Payments { get; set; }

        [JsonProperty("d")]
        public List<ServiceInfo> Services { get; set; }

        [JsonProperty("e")]
        public List<ServiceVehicleTypeInfo> ServiceVehicleTypes { get; set; }

        [JsonProperty("f")]
        public List<LanguageInfo> Languages { get; set; }

        /// <summary>
        /// Key "i" is declared ahead of "g" and "h"; only the attribute decides which key is used.
        /// </summary>
        [JsonProperty("i")]
        public List<ServiceCallDefaultInfo> ServiceDefaultCalls { get; set; }

        [JsonProperty("g")]
        public AppSettings Settings { get; set; }

        [JsonProperty("h")]
        public List<AddressInfo> Addresses { get; set; }
    }
}
