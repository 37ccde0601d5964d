/*
 * Flattens a draft call and its reservation into the values a call status view shows. Setting Date
 * keeps a formatted DateString in step with it.
 */
using GarteDor.Core.DB;
using SQLite;
using System;

namespace GarteDor.Core.Common.Data
{
    public class CallItemForStatus
    {
        public string ReservationUID { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public double SourceLatitude { get; set; }
        public double SourceLongitude { get; set; }
        public string SourceAddress { get; set; }
        public string DestinationAddress { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Backing field for Date, so that DateString is recomputed every time Date is set.
        /// </summary>
        private DateTime? _date;
        public DateTime? Date 
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
                // Formats as day-month-year with a 24-hour time; a null date gives an empty
                // string. ToString uses the current culture, which can affect the time separator.
                this.DateString = (value.HasValue ? value.Value.ToString("dd-MM-yyyy HH:mm") : "");                
            }
        }

        /// <summary>
        /// Settable only through Date, so it stays null on an object whose Date was never assigned.
        /// </summary>
        public string DateString { get; private set; }        
        public float MapZoom { get; set; }
        public bool AllowCallCancel { get; set; }

        public CallItemForStatus()
        {

        }

        /// <summary>
        /// Takes the location and text fields from the draft call and the schedule date as Date, so
        /// DateString is filled here as well.
        /// </summary>
        public CallItemForStatus(string p_service_name, float p_map_zoom, string p_reservation_uid, bool p_allow_call_cancel, CallItem p_call_item)
        {
            ReservationUID = p_reservation_uid;
            ServiceId = p_call_item.ServiceId;
            ServiceName = p_service_name;
            SourceLatitude = p_call_item.SrcLat;
            SourceLongitude = p_call_item.SrcLon;
            SourceAddress = p_call_item.SrcAddress;
            DestinationAddress = p_call_item.DstAddress;
            Note = p_call_item.Note;
            Date = p_call_item.ScheduleDate;
            MapZoom = p_map_zoom;
            AllowCallCancel = p_allow_call_cancel;
        }
    }
}
