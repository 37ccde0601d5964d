using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// One row per vehicle configuration, tied to a service and to a vehicle type by TypeId.
    /// </summary>
    [Table(DBManager.TableNameVehicleConfiguration)]
    public class TableVehicleConfiguration
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ServiceId { get; set; }
        public string DescriptionEn { get; set; }
        public string DescriptionFr { get; set; }
        public int TypeId { get; set; }
        public int Order { get; set; }

        public TableVehicleConfiguration()
        {
        }
        public TableVehicleConfiguration(VehicleConfigurationInfo p_vehicle)
        {
            Id = p_vehicle.Id;
            ServiceId = p_vehicle.ServiceId;
            DescriptionEn = p_vehicle.DescriptionEn;
            DescriptionFr = p_vehicle.DescriptionFr;
            TypeId = p_vehicle.VehicleTypeId;
            Order = p_vehicle.Order;
        }

        /// <summary>
        /// French for "fr" in any case, English otherwise.
        /// </summary>
        public string GetDescription(string p_language)
        {
            return p_language.Equals("fr", System.StringComparison.OrdinalIgnoreCase) ? DescriptionFr : DescriptionEn;
        }

        /// <summary>
        /// Returns the number of rows inserted. A null list or a duplicate Id throws and nothing
        /// of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<VehicleConfigurationInfo> p_vehicles)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_vehicles.Select(x => new TableVehicleConfiguration(x)));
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
        /// Null when no configuration has this id.
        /// </summary>
        public static TableVehicleConfiguration Select(SQLiteConnection p_cn, int p_id)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.Find<TableVehicleConfiguration>(p_id);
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
        /// The configurations of one type within one service, in display order, named in the given
        /// language. Empty when there is none.
        /// </summary>
        public static List<VehicleConfiguration> GetByTypeAndService(SQLiteConnection p_cn, int p_vehicle_type_id, int p_service_id, string p_language)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.Table<TableVehicleConfiguration>()
                    .Where(x => x.TypeId == p_vehicle_type_id && x.ServiceId == p_service_id)
                    .OrderBy(x => x.Order).ToList()
                    .Select(x => new VehicleConfiguration() { Id = x.Id, Name = x.GetDescription(p_language), TypeId = x.TypeId })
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
        /// Null when the type has no configuration in this service.
        /// </summary>
        public static VehicleConfiguration GetFirstByTypeAndService(SQLiteConnection p_cn, int p_vehicle_type_id, int p_service_id, string p_language)
        {
            return GetByTypeAndService(p_cn, p_vehicle_type_id, p_service_id, p_language).FirstOrDefault();
        }
    }
}
