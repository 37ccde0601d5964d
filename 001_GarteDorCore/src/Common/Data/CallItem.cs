/*
 * Holds the draft of a ride call being prepared on the device and converts it to and from its
 * database rows. It can be built from CallDetails, loaded from a TableCall, saved back as a
 * TableCall through Persist, or turned into a TableRealCall once a reservation UID exists. The
 * booleans are stored as 0 or 1 integers in the rows. ResetBeforeNewCall clears the trip fields to
 * -1 or empty values and can persist the cleared draft. Clone gives a copy whose arrays are shared
 * with the original.
 */
using SQLite;
using System;
using GarteDor.Core.Model;
using GarteDor.Core.DB;
using GarteDor.Core.Common;

namespace GarteDor.Core.Common.Data
{
    /// <summary>
    /// Mutable draft of one call; coordinates and the fuel flags use -1 after a reset.
    /// </summary>
    public class CallItem
    {
        public int ServiceId { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public double SrcLat { get; set; }
        public double SrcLon { get; set; }
        public string SrcAddress { get; set; }
        public double DstLat { get; set; }
        public double DstLon { get; set; }
        public string DstAddress { get; set; }
        public int[] PaymentIDs { get; set; }
        public int VehicleTypeID { get; set; }
        public int VehicleConfigurationID { get; set; }
        public bool HasAnimal { get; set; }
        /// <summary>
        /// Null means no schedule date is set.
        /// </summary>
        public DateTime? ScheduleDate { get; set; }
        public string[] Languages { get; set; }
        public double DeviceLat { get; set; }
        public double DeviceLon { get; set; }
        public float DeviceAccuracy { get; set; }
        public float DeviceSpeed { get; set; }        
        public decimal Distance { get; set; }
        public decimal Duration  { get; set; }
        public int IsGaz { get; set; }
        public int IsHybrid { get; set; }
        public int IsElectric { get; set; }

        public CallItem()
        {
        }

        /// <summary>
        /// Copies a CallDetails into a fresh draft. Note starts empty, and the device accuracy and
        /// speed are set to -1 instead of being copied.
        /// </summary>
        public CallItem(CallDetails p_call)
        {
            ServiceId = p_call.ServiceId;
            Name = p_call.Name;
            Note = "";
            SrcLat = p_call.SrcLat;
            SrcLon = p_call.SrcLon;
            SrcAddress = p_call.SrcAddress;
            DstLat = p_call.DstLat;
            DstLon = p_call.DstLon;
            DstAddress = p_call.DstAddress;
            PaymentIDs = p_call.PaymentIDs;
            VehicleTypeID = p_call.VehicleTypeID;
            VehicleConfigurationID = p_call.VehicleConfigurationID;
            // Only an integer 1 becomes true; 0 or any other value gives false.
            HasAnimal = (p_call.HasAnimal == 1 ? true : false);
            ScheduleDate = p_call.ScheduleDate;
            Languages = p_call.Languages;
            DeviceLat = p_call.DeviceLat;
            DeviceLon = p_call.DeviceLon;
            DeviceAccuracy = -1.0f;
            DeviceSpeed = -1.0f;            
            Distance = p_call.Distance;
            Duration = p_call.Duration;
            IsGaz = p_call.IsGaz;
            IsHybrid = p_call.IsHybrid;
            IsElectric = p_call.IsElectric;
        }   

        /// <summary>
        /// Rebuilds a draft from its stored row, copying every field, including the device
        /// accuracy, speed, distance and duration, and turning HasAnimal from an integer into a
        /// boolean.
        /// </summary>
        public static CallItem LoadFromTableCall(TableCall p_call)
        {
            CallItem l_call = new CallItem();

            l_call.Name = p_call.Name;
            l_call.Note = p_call.Note;
            l_call.ServiceId = p_call.ServiceId;
            l_call.SrcLat = p_call.SrcLat;
            l_call.SrcLon = p_call.SrcLon;
            l_call.SrcAddress = p_call.SrcAddress;
            l_call.DstLat = p_call.DstLat;
            l_call.DstLon = p_call.DstLon;
            l_call.DstAddress = p_call.DstAddress;
            l_call.PaymentIDs = p_call.PaymentIDs;
            l_call.VehicleTypeID = p_call.VehicleTypeID;
            l_call.VehicleConfigurationID = p_call.VehicleConfigurationID;
            l_call.HasAnimal = p_call.HasAnimal == 1;
            l_call.ScheduleDate = p_call.ScheduleDate;
            l_call.Languages = p_call.Languages;
            l_call.DeviceLat = p_call.DeviceLat;
            l_call.DeviceLon = p_call.DeviceLon;
            l_call.DeviceAccuracy = p_call.DeviceAccuracy;
            l_call.DeviceSpeed = p_call.DeviceSpeed;
            l_call.Distance = p_call.Distance;
            l_call.Duration = p_call.Duration;
            l_call.IsGaz = p_call.IsGaz;
            l_call.IsHybrid = p_call.IsHybrid;
            l_call.IsElectric = p_call.IsElectric;

            return l_call;
        }

        /// <summary>
        /// Builds the row for a placed call. The caller supplies the reservation UID, the status
        /// starts at None and the creation time is now. The device position, accuracy, speed,
        /// distance and duration are not set on this row.
        /// </summary>
        public TableRealCall ToTableRealCall(string p_reservation_uid)
        {
            TableRealCall l_table_call = new TableRealCall();

            l_table_call.Status = EnumGetCallStatus.None;
            l_table_call.ReservationUID = p_reservation_uid;
            // DateTime.Now records the device's local time, not UTC.
            l_table_call.CreationDate = DateTime.Now;
            l_table_call.Name = Name;
            l_table_call.ServiceId = ServiceId;
            l_table_call.SrcLat = SrcLat;
            l_table_call.SrcLon = SrcLon;
            l_table_call.SrcAddress = SrcAddress;
            l_table_call.DstLat = DstLat;
            l_table_call.DstLon = DstLon;
            l_table_call.DstAddress = DstAddress;
            l_table_call.PaymentIDs = PaymentIDs;
            l_table_call.VehicleTypeID = VehicleTypeID;
            l_table_call.VehicleConfigurationID = VehicleConfigurationID;
            l_table_call.HasAnimal = HasAnimal ? 1 : 0;
            l_table_call.ScheduleDate = ScheduleDate;
            l_table_call.Languages = Languages;
            l_table_call.Note = Note;
            l_table_call.IsGaz = IsGaz;
            l_table_call.IsHybrid = IsHybrid;
            l_table_call.IsElectric = IsElectric;

            return l_table_call;
        }

        /// <summary>
        /// Copies every field into a new TableCall and writes it through Update. The returned int
        /// is whatever Update returns.
        /// </summary>
        public int Persist()
        {
            TableCall l_call = new TableCall();
            l_call.ServiceId = ServiceId;
            l_call.Name = Name;
            l_call.Note = Note;
            l_call.SrcLat = SrcLat;
            l_call.SrcLon = SrcLon;
            l_call.SrcAddress = SrcAddress;
            l_call.DstLat = DstLat;
            l_call.DstLon = DstLon;
            l_call.DstAddress = DstAddress;
            l_call.PaymentIDs = PaymentIDs;
            l_call.VehicleTypeID = VehicleTypeID;
            l_call.VehicleConfigurationID = VehicleConfigurationID;
            l_call.HasAnimal = HasAnimal ? 1 : 0;
            l_call.ScheduleDate = ScheduleDate;
            l_call.Languages = Languages;
            l_call.DeviceLat = DeviceLat;
            l_call.DeviceLon = DeviceLon;
            l_call.DeviceAccuracy = DeviceAccuracy;
            l_call.DeviceSpeed = DeviceSpeed;
            l_call.Distance = Distance;
            l_call.Duration = Duration;
            l_call.IsGaz = IsGaz;
            l_call.IsHybrid = IsHybrid;
            l_call.IsElectric = IsElectric;

            // Update gets null as its argument, so the call's own handling of a null value
            // applies.
            return l_call.Update(null);
        }

        /// <summary>
        /// Clears the trip-specific fields while keeping ServiceId, PaymentIDs, the vehicle type
        /// and configuration, Distance and Duration. It saves the result only when asked.
        /// </summary>
        public void ResetBeforeNewCall(bool p_persist)
        {
            this.Name = "";
            this.Note = "";
            this.SrcLat = -1;
            this.SrcLon = -1;
            this.SrcAddress = "";
            this.DstLat = -1;
            this.DstLon = -1;
            this.DstAddress = "";
            this.IsGaz = -1;
            this.IsElectric = -1;
            this.IsHybrid = -1;
            this.DeviceLat = -1;
            this.DeviceLon = -1;
            this.DeviceAccuracy = -1;
            this.DeviceSpeed = -1;

            //vehicule type non rest
            this.ScheduleDate = null;
            this.HasAnimal = false;
            // Set to an empty array instead of null, so code that walks Languages after a reset
            // sees zero entries.
            this.Languages = new string[] { };
            if (p_persist)
            {
                // The persist result is discarded.
                this.Persist();
            }
        }

        /// <summary>
        /// Makes a shallow copy: PaymentIDs and Languages still point to the same arrays, so
        /// changing an element in one copy also changes it in the other.
        /// </summary>
        public CallItem Clone()
        {
            return new CallItem()
            {
                ServiceId = this.ServiceId,
                Name = this.Name,
                Note = this.Note,
                SrcLat = this.SrcLat,
                SrcLon = this.SrcLon,
                SrcAddress = this.SrcAddress,
                DstLat = this.DstLat,
                DstLon = this.DstLon,
                DstAddress = this.DstAddress,
                PaymentIDs = this.PaymentIDs,
                VehicleTypeID = this.VehicleTypeID,
                VehicleConfigurationID = this.VehicleConfigurationID,
                HasAnimal = this.HasAnimal,
                ScheduleDate = this.ScheduleDate,
                Languages = this.Languages,
                DeviceLat = this.DeviceLat,
                DeviceLon = this.DeviceLon,
                DeviceAccuracy = this.DeviceAccuracy,
                DeviceSpeed = this.DeviceSpeed,
                Distance = this.Distance,
                Duration = this.Duration,
                IsGaz = this.IsGaz,
                IsHybrid = this.IsHybrid,
                IsElectric = this.IsElectric
            };
        }
    }
}
