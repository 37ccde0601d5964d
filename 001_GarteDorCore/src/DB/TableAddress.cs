/*
 * Keeps saved addresses with coordinates in the Address table. Reads come back as AddressInfo and
 * writes go through TableAddress, which is built from an AddressInfo. Each single insert clears
 * Cache.Addresses, so the next reader of that cache has to reload it.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    [Table(DBManager.TableNameAddress)]
    public class TableAddress
    {
        public string Address { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public TableAddress(AddressInfo p_address_info)
        {
            Address = p_address_info.Address;
            Latitude = p_address_info.Latitude;
            Longitude = p_address_info.Longitude;
        }

        public static List<AddressInfo> GetAll(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                string query = string.Format("select * from [{0}]", DBManager.TableNameAddress);
                // Rows are materialised straight into AddressInfo, with columns matched to its
                // properties by name.
                return cn.Query<AddressInfo>(query);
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
                return cn.Insert(this);
            }
            catch { return -1; }
            finally
            {
                // Runs on success and on failure alike, so the cached list is dropped whenever an
                // insert is attempted.
                Model.Cache.Addresses = null;
                if ((p_cn == null) && (cn != null))
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public static bool Insert(SQLiteConnection p_cn = null, List<AddressInfo> p_addresses = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Each row's Insert swallows its own errors, so a failed row does not stop the
                // loop and the result stays true. A null list throws here and is reported as
                // false.
                foreach (AddressInfo p in p_addresses)
                {
                    TableAddress ta = new TableAddress(p);
                    ta.Insert(cn);
                }
                return true;
            }
            catch { return false; }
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
