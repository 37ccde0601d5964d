/*
 * Builds the payload for placing a call: the constructor copies a CallItem's trip, payment,
 * vehicle and device fields and adds the session UID, language code and application ID.
 * Newtonsoft.Json serializes it under the short keys in the JsonProperty attributes, and the
 * schedule date goes out only as a formatted string. CallResponse is the reply, holding an
 * EnumStartCallStatus status and the reservation UID.
 */
using System;
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarteDor.Core.Model
{
    public class CallRequest
    {
        #region Properties

        [JsonProperty("a")]
        public String SUID { get; set; }

        [JsonProperty("b")]
        public String Language { get; set; }

        [JsonProperty("c")]
        public String Name { get; set; }

        [JsonProperty("d")]
        public int ServiceId { get; set; }

        [JsonProperty("e")] 
        public double SrcLat { get; set; }

        [JsonProperty("f")]
        public double SrcLon { get; set; }

        [JsonProperty("g")]
        public string Note { get; set; }

        [JsonProperty("h")]
        public String SrcAddress { get; set; }

        [JsonProperty("i")]
        public double DstLat { get; set; }

        [JsonProperty("j")]
        public double DstLon { get; set; }

        [JsonProperty("k")]
        public String DstAddress { get; set; }

        [JsonProperty("l")] 
        public Int32[] PaymentIDs { get; set; }

        [JsonProperty("m")]
        public int VehicleTypeID { get; set; }

        [JsonProperty("n")]
        public int VehicleConfigurationID { get; set; }

        [JsonProperty("o")]
        public bool HasAnimal { get; set; }

        /// <summary>
        /// Newtonsoft.Json picks up this private getter because of its JsonProperty attribute; it
        /// has no setter, so the value only goes outward. It formats ScheduleDate as twelve digits:
        /// year, month and day, then the hour on a 24-hour clock and the minute, so 14:05 ends in
        /// "1405". With no date it returns null.
        /// </summary>
        [JsonProperty("p")]
        private string ___scheduleDate
        {
            get
            {
                if (ScheduleDate.HasValue)
                {
                    return ScheduleDate.Value.ToString("yyyyMMddHHmm");
                }

                return null;
            }
        }

        [JsonProperty("q")]
        public string[] Languages { get; set; }

        [JsonProperty("r")]
        public double DeviceLat { get; set; }

        [JsonProperty("s")]
        public double DeviceLon { get; set; }

        [JsonProperty("t")]
        public float DeviceAccuracy { get; set; }

        [JsonProperty("u")]
        public float DeviceSpeed { get; set; }

        [JsonProperty("v")]
        public Decimal Distance { get; set; }

        [JsonProperty("w")]
        public Decimal Duration { get; set; }

        [JsonProperty("x")]
        public Int32 IsGaz { get; set; }

        [JsonProperty("y")]
        public Int32 IsHybrid { get; set; }

        [JsonProperty("z")] 
        public Int32 IsElectric { get; set; }

        [JsonProperty("aa")] 
        public String ApplicationID { get; set; }

        /// <summary>
        /// Kept out of the JSON so the DateTime is never sent in the serializer's own date format;
        /// only the string form under "p" goes out.
        /// </summary>
        [JsonIgnore]
        public DateTime? ScheduleDate { get; set; }

        #endregion

        /// <summary>
        /// p_call is dereferenced at once, so a null call throws NullReferenceException. Every
        /// property set here comes from p_call except SUID, Language and ApplicationID, so a new
        /// CallItem field reaches the wire only if it gets a property and a line here.
        /// </summary>
        public CallRequest(string p_session_uid, string p_language_code, CallItem p_call, string p_application_id)
        {
            SUID = p_session_uid;
            Language = p_language_code;
            ServiceId = p_call.ServiceId;
            SrcLat = p_call.SrcLat;
            SrcLon = p_call.SrcLon;
            SrcAddress = p_call.SrcAddress;
            DstLat = p_call.DstLat;
            DstLon = p_call.DstLon;
            DstAddress = p_call.DstAddress;
            PaymentIDs = p_call.PaymentIDs;
            VehicleTypeID = p_call.VehicleTypeID;
            VehicleConfigurationID = p_call.VehicleConfigurationID;
            HasAnimal = p_call.HasAnimal;
            ScheduleDate = p_call.ScheduleDate;
            Languages = p_call.Languages;
            DeviceLat = p_call.DeviceLat;
            DeviceLon = p_call.DeviceLon;
            DeviceAccuracy = p_call.DeviceAccuracy;
            DeviceSpeed = p_call.DeviceSpeed;
            Distance = p_call.Distance;
            Duration = p_call.Duration;
            IsGaz = p_call.IsGaz;
            IsHybrid = p_call.IsHybrid;
            IsElectric = p_call.IsElectric;
            Name = p_call.Name;
            Note = p_call.Note;
            ApplicationID = p_application_id;
        }
    }

    public class CallResponse : BaseResponse<EnumStartCallStatus>
    {
        /// <summary>
        /// Its key is "ruid", not one of the short letter keys the request uses.
        /// </summary>
        [JsonProperty("ruid")]
        public String ReservationUID { get; set; }
    }
}
