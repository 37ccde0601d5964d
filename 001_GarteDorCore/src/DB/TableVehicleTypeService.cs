using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// Which vehicle types a service offers and which fuel options each shows there (1 shows). A
    /// pair of service and type has one row; there is no single-column key.
    /// </summary>
    [Table(DBManager.TableNameVehicleTypeService)]
    public class TableVehicleTypeService
    {
        public int ServiceId { get; set; }
        public int VehicleTypeId { get; set; }
        public int ShowElectric { get; set; }
        public int ShowHybrid { get; set; }
        public int ShowGaz { get; set; }

        public TableVehicleTypeService()
        {
        }
        public TableVehicleTypeService(ServiceVehicleTypeInfo p_info)
        {
            ServiceId = p_info.ServiceId;
            VehicleTypeId = p_info.VehicleTypeId;
            ShowElectric = p_info.ShowElectric;
            ShowHybrid = p_info.ShowHybrid;
            ShowGaz = p_info.ShowGaz;
        }

        private VehicleType toVehicleType(string p_name)
        {
            return new VehicleType() { Id = VehicleTypeId, Name = p_name, ShowElectric = ShowElectric == 1, ShowHybrid = ShowHybrid == 1, ShowGaz = ShowGaz == 1 };
        }

        /// <summary>
        /// Returns the number of rows inserted. A null list throws and nothing of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<ServiceVehicleTypeInfo> p_infos)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_infos.Select(x => new TableVehicleTypeService(x)));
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
        /// The service's vehicle types in their Position order, named from VehicleType in the given
        /// language. A type missing from VehicleType is left out.
        /// </summary>
        public static List<VehicleType> GetVehicleTypes(SQLiteConnection p_cn, int p_service_id, string p_language)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.Table<TableVehicleTypeService>().Where(x => x.ServiceId == p_service_id).ToList()
                    .Select(x => new { Row = x, Type = cn.Find<TableVehicleType>(x.VehicleTypeId) })
                    .Where(x => x.Type != null)
                    .OrderBy(x => x.Type.Position)
                    .Select(x => x.Row.toVehicleType(x.Type.GetName(p_language)))
                    .ToList();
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
        /// The fuel options of one type within one service, without a name; null when the service
        /// does not offer the type.
        /// </summary>
        public static VehicleType Get(int p_service_id, int p_vehicle_type_id)
        {
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                TableVehicleTypeService l_row = cn.Table<TableVehicleTypeService>()
                    .Where(x => x.ServiceId == p_service_id && x.VehicleTypeId == p_vehicle_type_id).FirstOrDefault();
                return (l_row == null) ? null : l_row.toVehicleType(null);
            }
        }
    }
}
