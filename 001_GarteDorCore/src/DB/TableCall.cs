/*
 * Keeps one draft call per service in the Call table, keyed by ServiceId. Array and date fields
 * are stored as text columns and exposed through ignored properties that convert on every access.
 * New rows start from service defaults via loadFromServiceDefault, with -1 marking values not yet
 * known. Get, Insert and Update then read and write a row, opening their own connection when none
 * is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    [Table(DBManager.TableNameCall)]
    public class TableCall
    {
        /// <summary>
        /// Because ServiceId is the primary key, a second insert for the same service fails, and
        /// changing a row needs Update.
        /// </summary>
        [PrimaryKey]
        public int ServiceId { get; set; }

        public string Name { get; set; }
        public string Note { get; set; }

        public double SrcLat { get; set; }
        public double SrcLon { get; set; }
        public string SrcAddress { get; set; }

        public double DstLat { get; set; }
        public double DstLon { get; set; }
        public string DstAddress { get; set; }

        /// <summary>
        /// Stored column behind PaymentIDs, holding the ids joined by commas.
        /// </summary>
        [Column("PaymentIDs")]
        public string ___paymentIDs { get; set; }
        /// <summary>
        /// Not a column; it converts on every get and set, so each read builds a new array.
        /// Example: {3, 7} is stored as "3,7". Both null and an empty array store "", which reads
        /// back as null.
        /// </summary>
        [Ignore()]
        public int[] PaymentIDs
        {
            get
            {
                if (string.IsNullOrEmpty(___paymentIDs)) return null;
                // Empty entries are dropped, so "3,,7" still yields two entries; turning the
                // strings into numbers is left to UtilityConverter.
                return UtilityConverter.Convert(___paymentIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            set
            {
                if ((value == null) || (value.Length == 0))
                    ___paymentIDs = "";
                else
                    ___paymentIDs = string.Join(",", value.Select(x => x.ToString()).ToArray());
            }
        }
        public int VehicleTypeID { get; set; }
        public int VehicleConfigurationID { get; set; }

        public int HasAnimal { get; set; }

        [Column("ScheduleDate")]
        public string ___scheduleDate { get; set; }
        /// <summary>
        /// Stored as 12-digit text in yyyyMMddHHmm with no time zone, so seconds are lost on a
        /// round trip; null is stored as "".
        /// </summary>
        [Ignore()]
        public DateTime? ScheduleDate
        {
            get
            {
                if (string.IsNullOrEmpty(___scheduleDate)) return null;
                // ParseExact accepts only that exact pattern, so any other non-empty text in the
                // column makes the getter throw.
                return DateTime.ParseExact(___scheduleDate, "yyyyMMddHHmm", null);
            }
            set
            {
                if (value == null)
                    ___scheduleDate = "";
                else
                    ___scheduleDate = ((DateTime)value).ToString("yyyyMMddHHmm");
            }
        }

        [Column("Languages")]
        public string ___languages { get; set; }
        /// <summary>
        /// Uses the same comma scheme as PaymentIDs: {"en","el"} becomes "en,el". An element that
        /// contains a comma comes back split in two.
        /// </summary>
        [Ignore()]
        public string[] Languages
        {
            get
            {
                if (string.IsNullOrEmpty(___languages)) return null;
                return ___languages.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            set
            {
                if ((value == null) || (value.Length == 0))
                    ___languages = "";
                else ___languages = string.Join(",", value);
            }
        }

        public double DeviceLat { get; set; }
        public double DeviceLon { get; set; }
        public float DeviceAccuracy { get; set; }
        public float DeviceSpeed { get; set; }

        public decimal Distance { get; set; }
        public decimal Duration { get; set; }

        public int IsGaz { get; set; }
        public int IsHybrid { get; set; }
        public int IsElectric { get; set; }

        public TableCall()
        {
        }
        /// <summary>
        /// Resets every field, so one instance can be reused. Payment and vehicle ids come from the
        /// defaults, text fields become empty, and coordinates, device readings, distance, duration
        /// and the Is flags become -1.
        /// </summary>
        public void loadFromServiceDefault(ServiceCallDefaultInfo p_default)
        {
            ServiceId = p_default.ServiceId;
            Name = "";
            Note = "";
            SrcLat = -1;
            SrcLon = -1;
            SrcAddress = "";
            DstLat = -1;
            DstLon = -1;
            DstAddress = "";
            PaymentIDs = p_default.PaymentIDs;
            VehicleTypeID = p_default.VehicleTypeId;
            VehicleConfigurationID = p_default.VehicleConfigurationId;
            HasAnimal = 0;
            ScheduleDate = null;
            Languages = null;
            DeviceLat = -1;
            DeviceLon = -1;
            DeviceAccuracy = -1;
            DeviceSpeed = -1;
            Distance = -1;
            Duration = -1;
            IsGaz = -1;
            IsHybrid = -1;
            IsElectric = -1;
        }
        public static TableCall Get(SQLiteConnection p_cn = null, int p_service_id = -1)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Looks the row up by primary key. sqlite-net's Get throws rather than returning
                // null when no row has that ServiceId, and this method does not catch the
                // exception.
                return cn.Get<TableCall>(p_service_id);
            }
            finally
            {
                if ((p_cn == null) && (cn != null))
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public int Insert(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Returns sqlite-net's row count, which is 1 on success; any exception, such as a
                // duplicate ServiceId, gives -1.
                return cn.Insert(this);
            }
            catch { return -1; }
            finally
            {
                if ((p_cn == null) && (cn != null))
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public static int Insert(SQLiteConnection p_cn = null, List<ServiceCallDefaultInfo> p_default_values = null)
        {
            int rows = 0;

            // A single instance is reused, and loadFromServiceDefault overwrites every field
            // before each insert, so no value carries over between rows.
            TableCall tc = new TableCall();
            foreach (ServiceCallDefaultInfo def in p_default_values)
            {
                tc.loadFromServiceDefault(def);

                // Only inserts that report one row are counted, so the result is the number of new
                // rows. p_cn is passed through, so with null each row opens and closes its own
                // connection.
                if (tc.Insert(p_cn) == 1)
                    rows++;
            }

            return rows;
        }
        public int Update(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Updates by ServiceId and returns the number of rows changed, which is 0 when no
                // row has that key; errors give -1.
                return cn.Update(this);
            }
            catch { return -1; }
            finally
            {
                if ((p_cn == null) && (cn != null))
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        /// <summary>
        /// Copies every stored field. The array and date properties go through their text columns,
        /// so the copy ends up holding the same text.
        /// </summary>
        public void Copy(TableCall p_start_call)
        {
            ServiceId = p_start_call.ServiceId;
            Name = p_start_call.Name;
            Note = p_start_call.Note;
            SrcLat = p_start_call.SrcLat;
            SrcLon = p_start_call.SrcLon;
            SrcAddress = p_start_call.SrcAddress;
            DstLat = p_start_call.DstLat;
            DstLon = p_start_call.DstLon;
            DstAddress = p_start_call.DstAddress;
            HasAnimal = p_start_call.HasAnimal;
            PaymentIDs = p_start_call.PaymentIDs;
            VehicleTypeID = p_start_call.VehicleTypeID;
            VehicleConfigurationID = p_start_call.VehicleConfigurationID;
            ScheduleDate = p_start_call.ScheduleDate;
            Languages = p_start_call.Languages;
            DeviceLat = p_start_call.DeviceLat;
            DeviceLon = p_start_call.DeviceLon;
            DeviceAccuracy = p_start_call.DeviceAccuracy;
            DeviceSpeed = p_start_call.DeviceSpeed;
            Distance = p_start_call.Distance;
            Duration = p_start_call.Duration;
            IsGaz = p_start_call.IsGaz;
            IsHybrid = p_start_call.IsHybrid;
            IsElectric = p_start_call.IsElectric;
        }
    }
}
