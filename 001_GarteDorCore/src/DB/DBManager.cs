/*
 * Owns the SQLite database file under LibraryPath and the lifecycle of its schema. Tables are
 * created on demand, seeded with default settings, dropped, emptied and rebuilt when the stored
 * schema version differs from DBVersion. Each method that takes an optional connection opens its
 * own through GetConnection when given null and closes it in finally, but leaves a caller's
 * connection open. That lets UpgradeDatabase chain DropTables, CreateTables and the TableKeyValue
 * setters on one connection. The remaining static helpers forward to TableKeyValue, TableService
 * and TableCountry and reshape their results for callers.
 */
using System.Collections.Generic;
using System.Linq;
using Java.Net;
using SQLite;
using GarteDor.Core.Model;
using Android.Telephony;
using Android.Content;
using Android.Content.PM;

namespace GarteDor.Core.DB
{
    public class DBManager
    {
        /// <summary>
        /// Directory that holds the database file and is read on every connection, so it has to be
        /// assigned before any database call; a null value makes Path.Combine throw.
        /// </summary>
        public static string LibraryPath { get; set; }

        public const string DatabaseNameFileName = "GarteDor.db3";

        /// <summary>
        /// Compared with the value stored under the DBVersion key. Raising it makes the next
        /// UpgradeDatabase call drop and rebuild every table except KeyValue.
        /// </summary>
        public static readonly int DBVersion = 6;

        #region TABLES CONSTANTS

        /// <summary>
        /// Keys of rows in the KeyValue table, one row per setting; FillKeyValueTableWithDefaults
        /// inserts exactly one row for each of these twenty keys.
        /// </summary>
        public const string TableKeyValue_DBVersion_key = "DBVersion";
        public const string TableKeyValue_LastCheckAppData_key = "LastCheckAppData";
        public const string TableKeyValue_IntervalMultipleCallsStatus_key = "IntervalMultipleCallsStatus";
        public const string TableKeyValue_IntervalSingleCallStatus_key = "IntervalSingleCallStatus";
        public const string TableKeyValue_ShowProgressOnCheckCallStatus_key = "ShowProgressOnCheckCallStatus";
        public const string TableKeyValue_LocationUpdateInterval_key = "LocationUpdateInterval";
        public const string TableKeyValue_LocationUpdateDistance_key = "LocationUpdateDistance";
        public const string TableKeyValue_MinutesBeforeStartCheckCallStatus_key = "MinutesBeforeStartCheckCallStatus";
        public const string TableKeyValue_MinutesAfterCheckAppDataFromServer_key = "MinutesAfterCheckAppDataFromServer";
        public const string TableKeyValue_AddressLocality_key = "AddressLocality";
        public const string TableKeyValue_LastApplicationDataUpdate_key = "LastApplicationDataUpdate";
        public const string TableKeyValue_WebSiteUrl_key = "WebSiteUrl";
        public const string TableKeyValue_Message_key = "Message";
        public const string TableKeyValue_MessageForeColor_key = "ForeColor";
        public const string TableKeyValue_MessageBgColor_key = "BgColor";
        public const string TableKeyValue_MessageSize_key = "MessageSize";
        public const string TableKeyValue_ServiceDispatchUrl_key = "ServiceDispatchUrl";
        public const string TableKeyValue_ServiceUrl_key = "ServiceUrl";
        public const string TableKeyValue_AcceptTermsAndCondition_Key = "AcceptTermsAndConditions";
        public const string TableKeyValue_HeartbeatInterval_Key = "HeartbeatInterval";

        /// <summary>
        /// Used both by the [Table] attributes of the row classes and by raw SQL queries, so
        /// renaming one changes the physical table that both see.
        /// </summary>
        public const string TableNameService = "Service";
        public const string TableNameVehicleConfiguration = "VehicleConfiguration";
        public const string TableNameVehicleType = "VehicleType";
        public const string TableNameVehicleTypeService = "VehicleType_Service";
        public const string TableNamePayment = "Payment";
        public const string TableNameKeyValue = "KeyValue";
        public const string TableNameCall = "Call";
        public const string TableNameRealCall = "RealCall";
        public const string TableNameLanguage = "Language";
        public const string TableNameServiceDefaultCall = "ServiceDefaultCall";
        public const string TableNameCountry = "Country";
        public const string TableNameAddress = "Address";

        #endregion

        private static string getDatabasePath()
        {
            return System.IO.Path.Combine(LibraryPath, DatabaseNameFileName);
        }
        /// <summary>
        /// Each call opens a new connection. Methods here that are not handed one get one of these
        /// and close it themselves in finally.
        /// </summary>
        public static SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(getDatabasePath(), true);
        }

        public static void CreateTables(SQLiteConnection p_cn = null, bool createTableKeyValue = true)
        {
            SQLiteConnection cn = null;
            try
            {
                // A null argument means this call owns the connection and must close it; a
                // supplied connection stays open for the caller.
                cn = (p_cn == null) ? GetConnection() : p_cn;
                // Only the Service table is tested as a marker. If it exists nothing is created,
                // even when other tables are missing; if it is absent every CreateTable runs.
                if (!TableExists<TableService>(cn))
                {
                    cn.CreateTable<TableVehicleType>();
                    cn.CreateTable<TableVehicleConfiguration>();
                    cn.CreateTable<TablePayment>();
                    cn.CreateTable<TableService>();
                    cn.CreateTable<TableLanguage>();
                    // UpgradeDatabase passes false because it kept the KeyValue table when
                    // dropping, so the stored settings survive a rebuild.
                    if (createTableKeyValue)
                        cn.CreateTable<TableKeyValue>();
                    cn.CreateTable<TableCall>();
                    cn.CreateTable<TableVehicleTypeService>();
                    cn.CreateTable<TableServiceDefaultCall>();
                    cn.CreateTable<TableRealCall>();
                    cn.CreateTable<TableCountry>();
                    cn.CreateTable<TableAddress>();
                }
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

        public static void FillKeyValueTableWithDefaults(SQLiteConnection p_cn = null, string p_dispatch_service_url = "")
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? GetConnection() : p_cn;
                // The DBVersion key marks a seeded table. All twenty rows are inserted together
                // only when that key is missing, so a second call adds nothing and overwrites no
                // changed value.
                if (!TableKeyValue.KeyExists(cn, TableKeyValue_DBVersion_key))
                {
                    // Storing the current DBVersion means a freshly seeded database matches
                    // DBVersion, and UpgradeDatabase then leaves it alone.
                    TableKeyValue t1 = new TableKeyValue(TableKeyValue_DBVersion_key, DBVersion.ToString());
                    t1.Insert(cn);

                    // Keys built with only a name get whatever value TableKeyValue's one-argument
                    // constructor gives; the other keys get the literal shown.
                    TableKeyValue t2 = new TableKeyValue(TableKeyValue_LastCheckAppData_key);
                    t2.Insert(cn);

                    TableKeyValue t3 = new TableKeyValue(TableKeyValue_IntervalSingleCallStatus_key, "15000");
                    t3.Insert(cn);

                    TableKeyValue t4 = new TableKeyValue(TableKeyValue_IntervalMultipleCallsStatus_key, "25000");
                    t4.Insert(cn);

                    TableKeyValue t5 = new TableKeyValue(TableKeyValue_LocationUpdateDistance_key, "20");
                    t5.Insert(cn);

                    TableKeyValue t6 = new TableKeyValue(TableKeyValue_LocationUpdateInterval_key, "30000");
                    t6.Insert(cn);

                    TableKeyValue t7 = new TableKeyValue(TableKeyValue_MinutesBeforeStartCheckCallStatus_key, "-30");
                    t7.Insert(cn);

                    TableKeyValue t8 = new TableKeyValue(TableKeyValue_MinutesAfterCheckAppDataFromServer_key, "10");
                    t8.Insert(cn);

                    TableKeyValue t9 = new TableKeyValue(TableKeyValue_ShowProgressOnCheckCallStatus_key, "1");
                    t9.Insert(cn);

                    TableKeyValue t10 = new TableKeyValue(TableKeyValue_AddressLocality_key);
                    t10.Insert(cn);

                    TableKeyValue t11 = new TableKeyValue(TableKeyValue_LastApplicationDataUpdate_key);
                    t11.Insert(cn);

                    TableKeyValue t12 = new TableKeyValue(TableKeyValue_WebSiteUrl_key);
                    t12.Insert(cn);

                    TableKeyValue t13 = new TableKeyValue(TableKeyValue_Message_key);
                    t13.Insert(cn);

                    TableKeyValue t14 = new TableKeyValue(TableKeyValue_MessageSize_key, "15");
                    t14.Insert(cn);

                    TableKeyValue t15 = new TableKeyValue(TableKeyValue_MessageForeColor_key);
                    t15.Insert(cn);

                    TableKeyValue t16 = new TableKeyValue(TableKeyValue_MessageBgColor_key);
                    t16.Insert(cn);

                    TableKeyValue t17 = new TableKeyValue(TableKeyValue_AcceptTermsAndCondition_Key, "0");
                    t17.Insert(cn);

                    TableKeyValue t18 = new TableKeyValue(TableKeyValue_HeartbeatInterval_Key, "60000");
                    t18.Insert(cn);

                    // The only seeded value taken from the caller; it defaults to an empty string.
                    TableKeyValue t19 = new TableKeyValue(TableKeyValue_ServiceDispatchUrl_key, p_dispatch_service_url);
                    t19.Insert(cn);

                    TableKeyValue t20 = new TableKeyValue(TableKeyValue_ServiceUrl_key);
                    t20.Insert(cn);
                }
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

        public static void DropTables(SQLiteConnection p_cn = null, bool removeTableKeyValue = false)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? GetConnection() : p_cn;

                // Drops the same tables CreateTables makes. KeyValue is kept unless
                // removeTableKeyValue is true, which is what preserves settings during
                // UpgradeDatabase.
                cn.DropTable<TableVehicleType>();
                cn.DropTable<TableVehicleConfiguration>();
                cn.DropTable<TablePayment>();
                cn.DropTable<TableService>();
                cn.DropTable<TableLanguage>();
                if (removeTableKeyValue)
                    cn.DropTable<TableKeyValue>();
                cn.DropTable<TableVehicleTypeService>();
                cn.DropTable<TableServiceDefaultCall>();
                cn.DropTable<TableCall>();
                cn.DropTable<TableCountry>();
                cn.DropTable<TableRealCall>();
                cn.DropTable<TableAddress>();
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
        public static void ClearApplicationData(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? GetConnection() : p_cn;
                // Deletes rows but keeps the schema. Country and KeyValue are not touched, so
                // country data and settings remain after a clear.
                cn.DeleteAll<TableVehicleType>();
                cn.DeleteAll<TableVehicleConfiguration>();
                cn.DeleteAll<TablePayment>();
                cn.DeleteAll<TableService>();
                cn.DeleteAll<TableCall>();
                cn.DeleteAll<TableLanguage>();
                cn.DeleteAll<TableVehicleTypeService>();
                cn.DeleteAll<TableServiceDefaultCall>();
                cn.DeleteAll<TableAddress>();
                cn.DeleteAll<TableRealCall>();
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
        /// The name looked up is the mapped table name, checked against sqlite_master. A table with no
        /// row there gives null.
        /// </summary>
        public static bool TableExists<T>(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                // Works for any mapped type, so it can be asked about a table before that table
                // has been created.
                cn = (p_cn == null) ? GetConnection() : p_cn;
                
                string query = string.Format("select [name] from [sqlite_master] where [type]='table' and name=?");
                // The table name is bound as a parameter rather than formatted into the SQL. When
                // no row matches, ExecuteScalar yields null, which becomes false.
                return cn.CreateCommand(query, cn.GetMapping<T>().TableName).ExecuteScalar<string>() != null;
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
        /// Αν έγινε αλλαγή στη βάση ξαναστήνει τις πινακίδες
        /// </summary>
        public static void UpgradeDatabase()
        {
            using (SQLiteConnection cn = GetConnection())
            {
                // Example with DBVersion 6: a stored 5 runs both blocks, rebuilding the tables and
                // resetting the markers. A stored 6 runs neither. A stored 7 skips the rebuild but
                // still resets the markers and writes 6 back.
                int cur_db_version = TableKeyValue.GetDBVersion(cn);
                if (cur_db_version < DBVersion)
                {
                    // Drop must come first because CreateTables does nothing while the Service
                    // table still exists; neither call touches KeyValue.
                    DropTables(cn);
                    CreateTables(cn, false);
                }
                if (cur_db_version != DBVersion)
                {
                    // Resets the stored check and fetch times, the wait before checking the server
                    // and the last-update marker. The new version is recorded last, so this block
                    // does not repeat on the next call.
                    TableKeyValue.SetLastCheckAppDataDateMin(cn);
                    TableKeyValue.SetLastGetAppDataDateMin(cn);
                    TableKeyValue.SetMinutesAfterCheckAppDataFromServer(cn, 0);
                    TableKeyValue.ResetLastApplicationDataUpdate(cn);
                    TableKeyValue.SetDBVersion(cn, DBVersion);

                    // Resets Cache's application settings as well, after the KeyValue rows have
                    // been changed.
                    GarteDor.Core.Model.Cache.ResetAppSettings();
                }
            }
        }

        /// <summary>
        /// Thin wrappers that forward to TableKeyValue without passing a connection.
        /// </summary>
        public static void SetLastCheckApplicationDataDate()
        {
            TableKeyValue.SetLastCheckAppDataDate();
        }
        public static string GetLastApplicationDataDate()
        {
            return TableKeyValue.GetLastAppDataDate();
        }
        public static void SetLastGetApplicationDataDate(string p_date)
        {
            TableKeyValue.SetLastGetAppDataDate(p_date);
        }
        public static void SetAcceptTermsAndCondition()
        {
            TableKeyValue.SetAcceptTermsAndCondition();
        }

        /// <summary>
        /// Returns the service's map zoom and fills both out values from its Service row. When no
        /// row is found, the outs keep "" and true and the result is -1.
        /// </summary>
        public static float GetServiceMapZoomAndServiceName(int p_service_id, out string p_service_name, out bool p_allow_call_cancel)
        {
            p_service_name = "";
            p_allow_call_cancel = true;
            TableService ts = TableService.Get(p_service_id);
            if (ts != null)
            {
                // The name is picked by the device's default locale language, so the same service
                // can show different names on different devices.
                p_service_name = ts.GetName(Java.Util.Locale.Default.Language);
                // Only a stored 1 allows cancelling; any other value gives false.
                p_allow_call_cancel = ts.AllowCallCancel == 1;
                return ts.MapZoom;
            }
            else return -1;
        }
        public static List<CountryItem> GetCountries()
        {
            // Copies each row into a CountryItem, passing Name, Code, IsoCode in that order; an
            // empty table gives an empty list, not null.
            List<CountryItem> countries = new List<CountryItem>();
            List<TableCountry> tc_countries = TableCountry.GetAll();
            foreach (TableCountry c in tc_countries)
                countries.Add(new CountryItem(c.Name, c.Code, c.IsoCode));

            return countries;
        }
        public static bool IsCountryEmpty()
        {
            return TableCountry.IsEmpty();
        }

    }
}
