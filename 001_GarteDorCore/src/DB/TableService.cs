/*
 * Mirrors the server's service list as rows. On the way in, ServiceInfo flags become 0 or 1 and
 * enums become ints; on the way out, UtilityConverter.Convert turns rows back into ServiceInfo.
 * Reads come in three shapes: all services or those of one form, both sorted by Order; one row by
 * Id; and the first bookable service as the default. Get and GetDefaultService always open their
 * own connection, while the others use a given one or open and close their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// One row per service of the application data. Flags are stored as 0 or 1 and enums as their
    /// number; ServiceInfo.Load turns a row back.
    /// </summary>
    [Table(DBManager.TableNameService)]
    public class TableService
    {
        /// <summary>
        /// The server's id, not generated here, so inserting a list with a repeated id fails.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }
        public string NameFr { get; set; }
        public string NameEn { get; set; }
        public int IsService { get; set; }
        public int NeedLanguage { get; set; }
        public int DestinationIsRequired { get; set; }
        public int ShowAnimalOption { get; set; }
        public int ShowEstimation { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// The display order used by the list reads and by GetDefaultService. Rows with the same
        /// Order come back in no set order.
        /// </summary>
        public short Order { get; set; }
        public string NoteFr { get; set; }
        public string NoteEn { get; set; }
        public int Form { get; set; }
        public float MapZoom { get; set; }
        public short Discount { get; set; }
        public int ShowDriverNote { get; set; }
        public int CustomerName { get; set; }
        public int CallTime { get; set; }
        public int SourceAddress { get; set; }
        public short AllowCallCancel { get; set; }
        public short ShowMap { get; set; }
        public int TimeOutMilSecondsFromCallStatusToDashboard { get; set; }

        public TableService()
        {
        }
        public TableService(ServiceInfo p_service)
        {
            Id = p_service.Id;
            NameFr = p_service.NameFr;
            NameEn = p_service.NameEn;
            // true becomes 1 and false becomes 0; GetDefaultService filters on IsService == 1.
            IsService = p_service.IsService ? 1 : 0;
            NeedLanguage = p_service.NeedLanguage ? 1 : 0;
            // The enum is stored as its number, like Form, CustomerName, CallTime and
            // SourceAddress below.
            DestinationIsRequired = (int)p_service.DestinationIsRequired;
            ShowAnimalOption = p_service.ShowAnimalOption ? 1 : 0;
            ShowEstimation = p_service.ShowEstimation ? 1 : 0;
            Icon = p_service.Icon;
            Order = p_service.Order;
            NoteFr = p_service.NoteFr;
            NoteEn = p_service.NoteEn;
            Form = (int)p_service.Form;
            MapZoom = p_service.MapZoom;
            Discount = p_service.Discount;
            ShowDriverNote = p_service.ShowDriverNote ? 1 : 0;
            CustomerName = (int)p_service.CustomerName;
            CallTime = (int)p_service.CallTime;
            SourceAddress = (int)p_service.SourceAddress;
            AllowCallCancel = p_service.AllowCallCancel;
            ShowMap = p_service.ShowMap;
            TimeOutMilSecondsFromCallStatusToDashboard = p_service.TimeOutMilSecondsFromCallStatusToDashboard;
        }

        /// <summary>
        /// Same text as ServiceInfo.GetName, discount included.
        /// </summary>
        public string GetName(string p_language)
        {
            // Builds a full ServiceInfo from the row on each call just to get the name.
            return UtilityConverter.Convert(this).GetName(p_language);
        }

        /// <summary>
        /// Returns the number of rows inserted. A null list or a duplicate Id throws and nothing
        /// of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<ServiceInfo> p_services)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_services.Select(x => new TableService(x)));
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
        /// Null when no service has this id.
        /// </summary>
        public static TableService Get(int p_service_id)
        {
            // Always its own connection, disposed by using when the method returns.
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                return cn.Find<TableService>(p_service_id);
            }
        }

        /// <summary>
        /// All services in display order.
        /// </summary>
        public static List<ServiceInfo> GetAllAsServiceInfo(SQLiteConnection p_cn)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return UtilityConverter.Convert(cn.Table<TableService>().OrderBy(x => x.Order).ToList());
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
        /// The services shown with the given form, in display order.
        /// </summary>
        public static List<ServiceInfo> GetOfTypeAsServiceInfo(SQLiteConnection p_cn, EnumFormType p_form_type)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Cast outside the expression so the query compares the stored int with a plain
                // int.
                int l_form = (int)p_form_type;
                // Filter and sort both run in SQL; a form type no row has gives an empty list.
                return UtilityConverter.Convert(cn.Table<TableService>().Where(x => x.Form == l_form).OrderBy(x => x.Order).ToList());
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
        /// The first bookable service (IsService) in display order; null when there is none.
        /// </summary>
        public static ServiceInfo GetDefaultService()
        {
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                // Filter, sort and first row are all done in SQL, so only one row is read.
                TableService l_service = cn.Table<TableService>().Where(x => x.IsService == 1).OrderBy(x => x.Order).FirstOrDefault();
                return (l_service == null) ? null : UtilityConverter.Convert(l_service);
            }
        }
    }
}
