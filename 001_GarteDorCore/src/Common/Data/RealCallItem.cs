/*
 * Pairs a draft CallItem with the reservation UID, status and creation time of a placed call. It
 * is rebuilt from a TableRealCall row.
 */
using SQLite;
using System;
using GarteDor.Core.Model;
using GarteDor.Core.DB;
using GarteDor.Core.Common;

namespace GarteDor.Core.Common.Data
{
    public class RealCallItem
    {
        public CallItem Call { get; set; }

        public DateTime CreationDate { get; set; }
        public EnumGetCallStatus Status { get; set; }
        public string ReservationUID { get; set; }

        /// <summary>
        /// Copies the row's call fields into a new CallItem. The device position, accuracy, speed,
        /// distance and duration are not read from this row and keep their defaults.
        /// </summary>
        public static RealCallItem LoadFromTableCall(TableRealCall p_call)
        {
            RealCallItem l_call = new RealCallItem();
            l_call.CreationDate = p_call.CreationDate;
            l_call.Status = p_call.Status;
            l_call.ReservationUID = p_call.ReservationUID;

            l_call.Call = new CallItem();
            l_call.Call.ServiceId = p_call.ServiceId;
            l_call.Call.SrcLat = p_call.SrcLat;
            l_call.Call.SrcLon = p_call.SrcLon;
            l_call.Call.SrcAddress = p_call.SrcAddress;
            l_call.Call.DstLat = p_call.DstLat;
            l_call.Call.DstLon = p_call.DstLon;
            l_call.Call.DstAddress = p_call.DstAddress;
            l_call.Call.PaymentIDs = p_call.PaymentIDs;
            l_call.Call.VehicleTypeID = p_call.VehicleTypeID;
            l_call.Call.VehicleConfigurationID = p_call.VehicleConfigurationID;
            // Only a stored 1 becomes true.
            l_call.Call.HasAnimal = p_call.HasAnimal == 1;
            l_call.Call.ScheduleDate = p_call.ScheduleDate;
            l_call.Call.Languages = p_call.Languages;
            l_call.Call.Note = p_call.Note;
            l_call.Call.Name = p_call.Name;
            l_call.Call.IsGaz = p_call.IsGaz;
            l_call.Call.IsElectric = p_call.IsElectric;
            l_call.Call.IsHybrid = p_call.IsHybrid;

            return l_call;
        }
    }
}
