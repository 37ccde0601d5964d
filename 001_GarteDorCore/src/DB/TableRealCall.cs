/*
 * Stores each ride sent to the server as one row, found by its reservation UID, together with its
 * last status. Update writes a ride from a CallItem: it inserts on the first send and rewrites the
 * row on later sends, keeping the stored status and creation date. SetStatus changes only the
 * status. Init prunes rides whose services vanished from the application data. Get reads rows back
 * either as all RealCallItems, oldest first, or as one raw row by Id. Payment ids, schedule date
 * and languages are kept in text columns behind ignored typed properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// The rides sent to the server, one row per reservation, with the last status known for each.
    /// </summary>
    [Table(DBManager.TableNameRealCall)]
    public class TableRealCall
    {
        /// <summary>
        /// A local row number assigned on insert. Update finds a ride by ReservationUID and copies
        /// this Id over, because sqlite-net's Update matches rows on the primary key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string ReservationUID { get; set; }
        /// <summary>
        /// Saved as the enum's number; SetStatus writes the same column through an int cast.
        /// </summary>
        public EnumGetCallStatus Status { get; set; }
        /// <summary>
        /// Get sorts on this, and Update keeps the value from the first insert.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public string Name { get; set; }
        public string Note { get; set; }
        public int ServiceId { get; set; }

        public double SrcLat { get; set; }
        public double SrcLon { get; set; }
        public string SrcAddress { get; set; }

        public double DstLat { get; set; }
        public double DstLon { get; set; }
        public string DstAddress { get; set; }

        /// <summary>
        /// Stored comma-joined, as in TableCall; an empty column reads back as null.
        /// </summary>
        [Column("PaymentIDs")]
        public string ___paymentIDs { get; set; }
        [Ignore()]
        public int[] PaymentIDs
        {
            get
            {
                // An empty column gives null, not an empty array, so callers must check for null.
                if (string.IsNullOrEmpty(___paymentIDs)) return null;
                // Empty pieces are dropped, so "3,,7" yields 3 and 7.
                return UtilityConverter.Convert(___paymentIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            set
            {
                // An empty array is stored as "", like null, so it reads back as null.
                if ((value == null) || (value.Length == 0))
                    ___paymentIDs = "";
                else
                    ___paymentIDs = string.Join(",", value.Select(x => x.ToString()).ToArray());
            }
        }
        public int VehicleTypeID { get; set; }
        public int VehicleConfigurationID { get; set; }

        public int HasAnimal { get; set; }

        /// <summary>
        /// Stored as "yyyyMMddHHmm", as in TableCall; an empty column is an immediate ride.
        /// </summary>
        [Column("ScheduleDate")]
        public string ___scheduleDate { get; set; }
        [Ignore()]
        public DateTime? ScheduleDate
        {
            get
            {
                if (string.IsNullOrEmpty(___scheduleDate)) return null;
                // A null provider means the current culture, and the pattern is all digits.
                // Seconds are not stored, so 14:30:45 reads back as 14:30:00.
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
        [Ignore()]
        public string[] Languages
        {
            get
            {
                if (string.IsNullOrEmpty(___languages)) return null;
                // ["fr","en"] is stored as "fr,en" and split back the same way; an empty column
                // gives null.
                return ___languages.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            set
            {
                if ((value == null) || (value.Length == 0))
                    ___languages = "";
                else ___languages = string.Join(",", value);
            }
        }

        public int IsGaz { get; set; }
        public int IsHybrid { get; set; }
        public int IsElectric { get; set; }

        public TableRealCall()
        {
        }

        /// <summary>
        /// Runs after new application data is saved: drops the rides of services the server no
        /// longer lists.
        /// </summary>
        public static void Init(SQLiteConnection p_cn, List<ServiceInfo> p_services)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // A null p_services throws here, and an empty list removes every stored ride.
                List<int> l_service_ids = p_services.Select(x => x.Id).ToList();
                // All rows are loaded and filtered in memory, then deleted one by one on the same
                // connection.
                foreach (TableRealCall l_row in cn.Table<TableRealCall>().ToList().Where(x => !l_service_ids.Contains(x.ServiceId)))
                    cn.Delete(l_row);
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

        /// <summary>
        /// Every stored ride, oldest first.
        /// </summary>
        public static List<RealCallItem> Get(SQLiteConnection p_cn)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Sorted in SQL, then each row is turned into a RealCallItem in memory.
                return cn.Table<TableRealCall>().OrderBy(x => x.CreationDate).ToList().Select(x => RealCallItem.LoadFromTableCall(x)).ToList();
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

        /// <summary>
        /// Null when no row has this id.
        /// </summary>
        public static TableRealCall Get(SQLiteConnection p_cn, int p_id)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Find works on the primary key, not on the reservation UID.
                return cn.Find<TableRealCall>(p_id);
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

        /// <summary>
        /// A reservation without a row is left as it is.
        /// </summary>
        public static void SetStatus(SQLiteConnection p_cn, string p_reservation_uid, EnumGetCallStatus p_status)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Every row with this UID gets the status. The count of rows changed is discarded.
                cn.Execute(string.Format("update [{0}] set [Status] = ? where [ReservationUID] = ?", DBManager.TableNameRealCall), (int)p_status, p_reservation_uid);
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

        /// <summary>
        /// Adds the ride under its reservation, or rewrites the row that reservation already has,
        /// keeping its status and creation date. Returns the rows written, or -1 on failure.
        /// </summary>
        public static int Update(SQLiteConnection p_cn, CallItem p_call, string p_reservation_uid)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Built inside the try, so an exception from the conversion also ends as -1.
                TableRealCall l_row = p_call.ToTableRealCall(p_reservation_uid);
                // Insert does not check for an existing reservation, so this lookup is what
                // decides between insert and update.
                TableRealCall l_stored = cn.Table<TableRealCall>().Where(x => x.ReservationUID == p_reservation_uid).FirstOrDefault();
                if (l_stored == null)
                    return cn.Insert(l_row);

                // Update matches on Id, so the stored row's Id must be set for it to rewrite that
                // row.
                l_row.Id = l_stored.Id;
                // Status and creation date come from the stored row and override what
                // ToTableRealCall set, so a resend does not reset them.
                l_row.Status = l_stored.Status;
                l_row.CreationDate = l_stored.CreationDate;
                return cn.Update(l_row);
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
    }
}
