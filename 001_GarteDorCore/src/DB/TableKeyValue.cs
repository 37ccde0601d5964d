/*
 * Keeps the app's settings and bookkeeping in one key/value table whose values are all text.
 * Numbers are written in invariant culture and dates as yyyyMMddHHmmss local time, and the reads
 * turn them back. The private getValue and setValue each touch one key per call, and most public
 * methods are thin wrappers over them for a single key. GetAppSettings and SetAppSettings move a
 * whole AppSettings at once: they read every row in one query but write key by key. Methods that
 * take a connection use it and leave it open; given null, or taking none, they open their own and
 * close it before returning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLite;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// Settings and bookkeeping as text, one row per key; the keys are the TableKeyValue_*
    /// constants of DBManager.
    /// </summary>
    [Table(DBManager.TableNameKeyValue)]
    public class TableKeyValue
    {
        /// <summary>
        /// Dates are stored in local time with seconds, "yyyyMMddHHmmss". An empty value means no
        /// date yet.
        /// </summary>
        public const string DateFormat = "yyyyMMddHHmmss";

        /// <summary>
        /// The key is the primary key, so a second Insert with the same key fails. setValue
        /// replaces the row instead, and Find looks a key up by it.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
        /// <summary>
        /// Always text, which callers parse. A row may hold null when built with the two-argument
        /// constructor and a null value; the reading helpers turn that into "" or 0.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Parameterless constructor so sqlite-net can build rows when it reads the table.
        /// </summary>
        public TableKeyValue()
        {
        }
        /// <summary>
        /// The value starts as "", never null, so stored values can be compared without a null
        /// check.
        /// </summary>
        public TableKeyValue(string p_key) : this(p_key, "")
        {
        }
        public TableKeyValue(string p_key, string p_value)
        {
            Key = p_key;
            Value = p_value;
        }

        /// <summary>
        /// Returns 1 on success, or -1 on any failure, such as a key already stored.
        /// </summary>
        public int Insert(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                // With a null connection this call owns the one it opens and closes it in finally.
                // A caller's connection is only borrowed and stays open.
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // sqlite-net returns the number of rows added, 1 here. A duplicate key throws, and
                // the catch below turns that into -1.
                return cn.Insert(this);
            }
            catch { return -1; }
            finally
            {
                // Tested against p_cn rather than cn, so a connection passed in is never closed
                // here.
                if ((p_cn == null) && (cn != null))
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }

        /// <summary>
        /// Null when the key has no row.
        /// </summary>
        private static string getValue(SQLiteConnection p_cn, string p_key)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Find looks up by primary key and gives null rather than throwing when no row
                // matches. Any other database error is not caught and reaches the caller.
                TableKeyValue l_row = cn.Find<TableKeyValue>(p_key);
                // A missing row gives null while a stored empty string gives "", so callers can
                // tell "never written" from "written empty".
                return (l_row == null) ? null : l_row.Value;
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
        /// Writes the row, adding it when the key has none.
        /// </summary>
        private static void setValue(SQLiteConnection p_cn, string p_key, string p_value)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // InsertOrReplace swaps the whole row for the key, so writing "5" over "3" leaves
                // one row holding "5".
                cn.InsertOrReplace(new TableKeyValue(p_key, p_value));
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
        private static void setDate(SQLiteConnection p_cn, string p_key, DateTime p_date)
        {
            // Local time to the second. DateTime.MinValue is written as "00010101000000", not "",
            // and GetLastCheckAppDataDate parses that back as MinValue.
            setValue(p_cn, p_key, p_date.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        private static string text(Dictionary<string, string> p_values, string p_key)
        {
            string l_value;
            // A missing key and a null value both read as "", so the AppSettings texts are never
            // null.
            return (p_values.TryGetValue(p_key, out l_value) && l_value != null) ? l_value : "";
        }
        private static double number(Dictionary<string, string> p_values, string p_key)
        {
            double l_value;
            // On failure TryParse leaves 0 in l_value, and that 0 is what the method returns; the
            // bool result is not checked.
            double.TryParse(text(p_values, p_key), NumberStyles.Float, CultureInfo.InvariantCulture, out l_value);
            return l_value;
        }

        public static bool KeyExists(SQLiteConnection p_cn, string p_key)
        {
            // A row holding "" counts as existing, but a row whose Value is null reads as missing,
            // since getValue hands back that null.
            return getValue(p_cn, p_key) != null;
        }

        /// <summary>
        /// Null when the table holds no row at all. A number that is missing or unreadable reads as
        /// 0, a missing text as "". Keys added after a database was made are missing there.
        /// </summary>
        public static AppSettings GetAppSettings(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // All rows come back in one query and are keyed in memory. Keys are unique as the
                // primary key, so ToDictionary cannot meet a duplicate.
                Dictionary<string, string> l_values = cn.Table<TableKeyValue>().ToList().ToDictionary(x => x.Key, x => x.Value);
                if (l_values.Count == 0) return null;

                // Integer settings go through the double parser and are cast down, which
                // truncates: a stored "7.9" becomes 7, and "abc" becomes 0.
                return new AppSettings()
                {
                    IntervalMultipleCallsStatus = (int)number(l_values, DBManager.TableKeyValue_IntervalMultipleCallsStatus_key),
                    IntervalSingleCallStatus = (int)number(l_values, DBManager.TableKeyValue_IntervalSingleCallStatus_key),
                    ShowProgressOnCheckCallStatus = (int)number(l_values, DBManager.TableKeyValue_ShowProgressOnCheckCallStatus_key),
                    LocationUpdateInterval = (int)number(l_values, DBManager.TableKeyValue_LocationUpdateInterval_key),
                    LocationUpdateDistance = (int)number(l_values, DBManager.TableKeyValue_LocationUpdateDistance_key),
                    MinutesBeforeStartCheckCallStatus = (int)number(l_values, DBManager.TableKeyValue_MinutesBeforeStartCheckCallStatus_key),
                    MinutesAfterCheckAppDataFromServer = (int)number(l_values, DBManager.TableKeyValue_MinutesAfterCheckAppDataFromServer_key),
                    AddressLocality = text(l_values, DBManager.TableKeyValue_AddressLocality_key),
                    WebSiteUrl = text(l_values, DBManager.TableKeyValue_WebSiteUrl_key),
                    Message = text(l_values, DBManager.TableKeyValue_Message_key),
                    MessageForeColor = text(l_values, DBManager.TableKeyValue_MessageForeColor_key),
                    MessageBgColor = text(l_values, DBManager.TableKeyValue_MessageBgColor_key),
                    MessageSize = (float)number(l_values, DBManager.TableKeyValue_MessageSize_key),
                    AcceptTerms = (int)number(l_values, DBManager.TableKeyValue_AcceptTermsAndCondition_Key),
                    HeartbeatInterval = (int)number(l_values, DBManager.TableKeyValue_HeartbeatInterval_Key)
                };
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
        /// Stores every setting under its key, numbers in invariant culture; null texts are stored
        /// as "".
        /// </summary>
        public static void SetAppSettings(SQLiteConnection p_cn, AppSettings p_settings)
        {
            // Each setValue below is a separate write. With a null connection each one opens and
            // closes its own connection, 15 in all. If one throws, the keys before it stay written
            // unless the caller's connection runs them in a transaction.
            CultureInfo l_inv = CultureInfo.InvariantCulture;
            setValue(p_cn, DBManager.TableKeyValue_IntervalMultipleCallsStatus_key, p_settings.IntervalMultipleCallsStatus.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_IntervalSingleCallStatus_key, p_settings.IntervalSingleCallStatus.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_ShowProgressOnCheckCallStatus_key, p_settings.ShowProgressOnCheckCallStatus.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_LocationUpdateInterval_key, p_settings.LocationUpdateInterval.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_LocationUpdateDistance_key, p_settings.LocationUpdateDistance.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_MinutesBeforeStartCheckCallStatus_key, p_settings.MinutesBeforeStartCheckCallStatus.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_MinutesAfterCheckAppDataFromServer_key, p_settings.MinutesAfterCheckAppDataFromServer.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_AddressLocality_key, p_settings.AddressLocality ?? "");
            setValue(p_cn, DBManager.TableKeyValue_WebSiteUrl_key, p_settings.WebSiteUrl ?? "");
            setValue(p_cn, DBManager.TableKeyValue_Message_key, p_settings.Message ?? "");
            setValue(p_cn, DBManager.TableKeyValue_MessageForeColor_key, p_settings.MessageForeColor ?? "");
            setValue(p_cn, DBManager.TableKeyValue_MessageBgColor_key, p_settings.MessageBgColor ?? "");
            // A float in invariant culture: 14.5 is stored as "14.5" and read back by number as
            // 14.5 whatever the device culture.
            setValue(p_cn, DBManager.TableKeyValue_MessageSize_key, p_settings.MessageSize.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_AcceptTermsAndCondition_Key, p_settings.AcceptTerms.ToString(l_inv));
            setValue(p_cn, DBManager.TableKeyValue_HeartbeatInterval_Key, p_settings.HeartbeatInterval.ToString(l_inv));
        }

        /// <summary>
        /// 0 when the version is missing, which makes UpgradeDatabase rebuild.
        /// </summary>
        public static int GetDBVersion(SQLiteConnection p_cn)
        {
            int l_version;
            // A missing row gives null, and int.TryParse fails on null, leaving 0. A non-integer
            // text such as "2.0" also gives 0.
            int.TryParse(getValue(p_cn, DBManager.TableKeyValue_DBVersion_key), out l_version);
            return l_version;
        }
        public static void SetDBVersion(SQLiteConnection p_cn, int p_version)
        {
            setValue(p_cn, DBManager.TableKeyValue_DBVersion_key, p_version.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The empty value of a fresh database reads as DateTime.MinValue, so the data counts as
        /// never checked.
        /// </summary>
        public static DateTime GetLastCheckAppDataDate(SQLiteConnection p_cn)
        {
            string l_value = getValue(p_cn, DBManager.TableKeyValue_LastCheckAppData_key);
            // A missing row (null) and "" both count as never checked.
            if (string.IsNullOrEmpty(l_value)) return DateTime.MinValue;
            // Throws FormatException when the stored text does not match DateFormat exactly;
            // values written by setDate always match it.
            return DateTime.ParseExact(l_value, DateFormat, CultureInfo.InvariantCulture);
        }
        public static void SetLastCheckAppDataDate(SQLiteConnection p_cn = null)
        {
            // Local time with seconds, as DateTime.Now gives it.
            setDate(p_cn, DBManager.TableKeyValue_LastCheckAppData_key, DateTime.Now);
        }
        public static void SetLastCheckAppDataDateMin(SQLiteConnection p_cn)
        {
            // Writes "00010101000000" rather than "", which GetLastCheckAppDataDate still reads as
            // DateTime.MinValue.
            setDate(p_cn, DBManager.TableKeyValue_LastCheckAppData_key, DateTime.MinValue);
        }

        /// <summary>
        /// The four "last application data" methods share the key LastApplicationDataUpdate. Its
        /// value is stored and returned as given; "" means never updated.
        /// </summary>
        public static string GetLastAppDataDate()
        {
            // Null when the key has no row.
            return getValue(null, DBManager.TableKeyValue_LastApplicationDataUpdate_key);
        }
        public static void SetLastGetAppDataDate(string p_date)
        {
            // Stored verbatim with no format check, on a connection of its own.
            setValue(null, DBManager.TableKeyValue_LastApplicationDataUpdate_key, p_date);
        }
        public static void SetLastGetAppDataDateMin(SQLiteConnection p_cn)
        {
            // Unlike ResetLastApplicationDataUpdate, this stores the formatted "00010101000000",
            // so GetLastAppDataDate then returns that text and not "".
            setDate(p_cn, DBManager.TableKeyValue_LastApplicationDataUpdate_key, DateTime.MinValue);
        }
        public static void ResetLastApplicationDataUpdate(SQLiteConnection p_cn)
        {
            setValue(p_cn, DBManager.TableKeyValue_LastApplicationDataUpdate_key, "");
        }

        public static void SetMinutesAfterCheckAppDataFromServer(SQLiteConnection p_cn, int p_minutes)
        {
            // GetAppSettings reads this same key into MinutesAfterCheckAppDataFromServer, and the
            // next SetAppSettings overwrites it.
            setValue(p_cn, DBManager.TableKeyValue_MinutesAfterCheckAppDataFromServer_key, p_minutes.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetAcceptTermsAndCondition()
        {
            // Stored as "1", which GetAppSettings reads back as AcceptTerms = 1. SetAppSettings
            // writes whatever AcceptTerms holds over it.
            setValue(null, DBManager.TableKeyValue_AcceptTermsAndCondition_Key, "1");
        }

        public static string GetServiceDispatchUrl()
        {
            // Null when no row holds the key.
            return getValue(null, DBManager.TableKeyValue_ServiceDispatchUrl_key);
        }

        public static string GetServiceUrl(SQLiteConnection p_cn = null)
        {
            return getValue(p_cn, DBManager.TableKeyValue_ServiceUrl_key);
        }
        public static void SetServiceUrl(string p_url)
        {
            // Passes null, so the write opens and closes its own connection.
            SetServiceUrl(null, p_url);
        }
        public static void SetServiceUrl(SQLiteConnection p_cn, string p_url)
        {
            setValue(p_cn, DBManager.TableKeyValue_ServiceUrl_key, p_url);
        }

        public static string GetWebSiteUrl(SQLiteConnection p_cn)
        {
            return getValue(p_cn, DBManager.TableKeyValue_WebSiteUrl_key);
        }
        public static void SetWebSiteUrl(SQLiteConnection p_cn, string p_url)
        {
            // AppSettings.WebSiteUrl uses the same key, so GetAppSettings returns this value and
            // SetAppSettings overwrites it.
            setValue(p_cn, DBManager.TableKeyValue_WebSiteUrl_key, p_url);
        }
    }
}
