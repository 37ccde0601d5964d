/*
 * Stores the country list in the Country table, keyed by name, with an ISO code and a code for
 * each country. Bulk loading takes three parallel arrays. Bulk Insert, GetAll, GetByIso and
 * IsEmpty always open and close their own connection, while Clear and the single Insert accept a
 * connection from the caller.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;

namespace GarteDor.Core.DB
{
    [Table(DBManager.TableNameCountry)]
    public class TableCountry
    {
        /// <summary>
        /// Name is the primary key, so inserting the same country name twice fails for the second
        /// row.
        /// </summary>
        [PrimaryKey]
        public string Name { get; set; }
        public string IsoCode { get; set; }
        public string Code { get; set; }

        public TableCountry()
        {
        }
        public static void Clear(SQLiteConnection p_cn = null)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                // Any error while deleting is swallowed, so the caller cannot tell whether the
                // table was emptied.
                cn.DeleteAll<TableCountry>();
            }
            catch { }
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
                // Returns 1 on success; a duplicate Name or any other error gives -1.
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
        public static bool Insert(string[] p_names, string[] p_isos, string[] p_codes)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = DBManager.GetConnection();
                int i;
                // The loop length comes from p_names alone. p_isos and p_codes must be at least as
                // long; otherwise the index error ends the loop with false, and the rows already
                // inserted stay. Rows rejected by the single Insert do not stop the loop.
                for (i = 0; i < p_names.Length; i++)
                {
                    TableCountry country = new TableCountry()
                    {
                        Name = p_names[i],
                        IsoCode = p_isos[i],
                        Code = p_codes[i]
                    };
                    country.Insert(cn);
                }
                return true;
            }
            catch { return false; }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public static List<TableCountry> GetAll()
        {
            SQLiteConnection cn = null;
            try
            {
                cn = DBManager.GetConnection();
                string query = string.Format("select * from [{0}]", DBManager.TableNameCountry);
                // Returns every row with no ORDER BY, so the order is not specified; an empty
                // table gives an empty list.
                return cn.Query<TableCountry>(query);
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public static TableCountry GetByIso(string p_iso_code)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = DBManager.GetConnection();
                string query = string.Format("select * from [{0}] where [IsoCode] = ?", DBManager.TableNameCountry);
                // IsoCode is not a key, so several rows may match. The first one returned is used,
                // and no match gives null.
                List<TableCountry> lite_country_list = cn.Query<TableCountry>(query, p_iso_code);
                if (lite_country_list.Count > 0)
                    return lite_country_list[0];
                else return null;
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
        public static bool IsEmpty()
        {
            SQLiteConnection cn = null;
            try
            {
                cn = DBManager.GetConnection();
                string query = string.Format("select count(*) from [{0}]", DBManager.TableNameCountry);
                // True only when the row count is zero.
                return cn.ExecuteScalar<int>(query) == 0;
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
        }
    }
}
