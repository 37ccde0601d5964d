using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// One row per vehicle type of the application data, with its name in both languages.
    /// </summary>
    [Table(DBManager.TableNameVehicleType)]
    public class TableVehicleType
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string NameFr { get; set; }
        public string NameEn { get; set; }
        public int Position { get; set; }

        public TableVehicleType()
        {
        }
        public TableVehicleType(VehicleTypeInfo p_type)
        {
            Id = p_type.Id;
            NameFr = p_type.NameFr;
            NameEn = p_type.NameEn;
            Position = p_type.Position;
        }

        /// <summary>
        /// French for "fr" in any case, English otherwise.
        /// </summary>
        public string GetName(string p_language)
        {
            return p_language.Equals("fr", System.StringComparison.OrdinalIgnoreCase) ? NameFr : NameEn;
        }

        /// <summary>
        /// Returns the number of rows inserted. A null list or a duplicate Id throws and nothing
        /// of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<VehicleTypeInfo> p_types)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_types.Select(x => new TableVehicleType(x)));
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
        /// Null when no type has this id.
        /// </summary>
        public static TableVehicleType Select(SQLiteConnection p_cn, int p_id)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.Find<TableVehicleType>(p_id);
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
