namespace GarteDor.Core.Model
{
    using System.Linq;
	using Newtonsoft.Json;

	/// <summary>
	/// Values are not in numeric order: Assigned is 100 while Completed is 6, so never compare
	/// states by size.
	/// </summary>
	public enum EnumGetCallStatus : short
    {
        Auto = 0,
        KeepGoing = 1,
        Canceled = 2,
        NoDriver = 3,
        KeepGoingSlow = 4,
        Assigned = 100,
        Completed = 6,
        NoLoad = 7,
        Started = 8,

        //Specific for GetCalls (custom Alladex behaviours)
        Remove = 101,

        //Other states returned from connectivity layer
        Error = 102,
        Unknown = 103,

        //Internal states
        None = 200, //starting state

        /// <summary>
        /// 500 here, not 100 as in the other enums, because 100 is already Assigned.
        /// </summary>
        InvalidSession = 500,
    }

    /// <summary>
    /// Plain request result, separate from the ride states above.
    /// </summary>
    public enum EnumGetCallResponseStatus : short
    {
        Ok = 0,
        InvalidSession = 100,
        Error = -1,
        // The screens use these names for the same codes.
        OK = Ok,
        PASSENGER_NOT_FOUND = InvalidSession,
        NOT_OK = Error,
    }

    /// <summary>
    /// Asks for the full details of one reservation.
    /// </summary>
    public class GetCallRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string ReservationUID { get; set; }

        [JsonProperty("c")]
        public string ApplicationID { get; set; }

        [JsonProperty("d")]
        public string LanguageCode { get; set; }

        public GetCallRequest(string p_session_uid, string p_reservation_uid, string p_application_id, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            ApplicationID = p_application_id;
            LanguageCode = p_language_code;
        }
    }

    public class GetCallResponse : BaseResponse<EnumGetCallResponseStatus>
    {
        [JsonProperty("a")]
        public CallDetails Call { get; set; }
    }

    /// <summary>
    /// A booked ride as the server keeps it, the fields of CallRequest plus its reservation UID;
    /// CallItem is built from it.
    /// </summary>
    public class CallDetails
    {
        [JsonProperty("a")]
        public int ServiceId { get; set; }

        [JsonProperty("b")]
        public string Name { get; set; }

        [JsonProperty("c")]
        public double SrcLat { get; set; }

        [JsonProperty("d")]
        public double SrcLon { get; set; }

        [JsonProperty("e")]
        public string SrcAddress { get; set; }

        [JsonProperty("f")]
        public double DstLat { get; set; }

        [JsonProperty("g")]
        public double DstLon { get; set; }

        [JsonProperty("h")]
        public string DstAddress { get; set; }

        [JsonProperty("i")]
        public int[] PaymentIDs { get; set; }

        [JsonProperty("j")]
        public int VehicleTypeID { get; set; }

        [JsonProperty("k")]
        public int VehicleConfigurationID { get; set; }

        /// <summary>
        /// 1 means an animal travels; any other value means none.
        /// </summary>
        [JsonProperty("l")]
        public int HasAnimal { get; set; }

        /// <summary>
        /// Null for an immediate ride.
        /// </summary>
        [JsonProperty("m")]
        public System.DateTime? ScheduleDate { get; set; }

        [JsonProperty("n")]
        public string[] Languages { get; set; }

        [JsonProperty("o")]
        public double DeviceLat { get; set; }

        [JsonProperty("p")]
        public double DeviceLon { get; set; }

        [JsonProperty("q")]
        public decimal Distance { get; set; }

        [JsonProperty("r")]
        public decimal Duration { get; set; }

        [JsonProperty("s")]
        public int IsGaz { get; set; }

        [JsonProperty("t")]
        public int IsHybrid { get; set; }

        [JsonProperty("u")]
        public int IsElectric { get; set; }

        [JsonProperty("v")]
        public string ReservationUID { get; set; }
    }

    /// <summary>
    /// Polls one reservation; -1 in the four position fields means the device position is not
    /// sent.
    /// </summary>
    public class GetCallStatusRequest
    {
        [JsonProperty("a")]
        public string SessionUID { get; set; }

        [JsonProperty("b")]
        public string ReservationUID { get; set; }

        [JsonProperty("c")]
        public double Latitude { get; set; }

        [JsonProperty("d")]
        public double Longitude { get; set; }

        [JsonProperty("e")]
        public float Accuracy { get; set; }

        [JsonProperty("f")]
        public float Speed { get; set; }

        [JsonProperty("g")]
        public string LanguageCode { get; set; }

        public GetCallStatusRequest(string p_session_uid, string p_reservation_uid, double p_latitude, double p_longitude, float p_accuracy, float p_speed, string p_language_code)
        {
            SessionUID = p_session_uid;
            ReservationUID = p_reservation_uid;
            Latitude = p_latitude;
            Longitude = p_longitude;
            Accuracy = p_accuracy;
            Speed = p_speed;
            LanguageCode = p_language_code;
        }
    }

    /// <summary>
    /// Status is the ride state, stored on the local RealCall row of ReservationUID.
    /// </summary>
    public class GetCallStatusResponse : BaseResponse<EnumGetCallStatus>
    {
        [JsonProperty("a")]
        public string ReservationUID { get; set; }

        /// <summary>
        /// The vehicle sent to the pickup and where it is now; null while none is assigned.
        /// </summary>
        [JsonProperty("b")]
        public VehicleInfoForMap Vehicle { get; set; }

        /// <summary>
        /// Minutes before the vehicle reaches the pickup; 0 once it is there.
        /// </summary>
        [JsonProperty("c")]
        public int MinutesAway { get; set; }
    }
}
