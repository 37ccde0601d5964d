using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// The default vehicle and payments of each service, one row per service.
    /// </summary>
    [Table(DBManager.TableNameServiceDefaultCall)]
    public class TableServiceDefaultCall
    {
        [PrimaryKey]
        public int ServiceId { get; set; }
        public int VehicleTypeId { get; set; }
        public int VehicleConfigurationId { get; set; }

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
                if (string.IsNullOrEmpty(___paymentIDs)) return null;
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

        public TableServiceDefaultCall()
        {
        }
        public TableServiceDefaultCall(ServiceCallDefaultInfo p_default)
        {
            ServiceId = p_default.ServiceId;
            VehicleTypeId = p_default.VehicleTypeId;
            VehicleConfigurationId = p_default.VehicleConfigurationId;
            PaymentIDs = p_default.PaymentIDs;
        }

        /// <summary>
        /// Copies the service's stored row into this one; without a row every field is left as it
        /// was.
        /// </summary>
        public void Load(SQLiteConnection p_cn, int p_service_id)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                TableServiceDefaultCall l_row = cn.Find<TableServiceDefaultCall>(p_service_id);
                if (l_row != null)
                {
                    ServiceId = l_row.ServiceId;
                    VehicleTypeId = l_row.VehicleTypeId;
                    VehicleConfigurationId = l_row.VehicleConfigurationId;
                    ___paymentIDs = l_row.___paymentIDs;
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

        /// <summary>
        /// Returns the number of rows inserted. A null list or a second default for one service
        /// throws and nothing of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<ServiceCallDefaultInfo> p_defaults)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_defaults.Select(x => new TableServiceDefaultCall(x)));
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
    }
}
