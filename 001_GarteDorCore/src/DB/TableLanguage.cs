using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// One row per language a driver may speak; Id is the language code.
    /// </summary>
    [Table(DBManager.TableNameLanguage)]
    public class TableLanguage
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string NameFr { get; set; }
        public string NameEn { get; set; }

        public TableLanguage()
        {
        }
        public TableLanguage(LanguageInfo p_language)
        {
            Id = p_language.Id;
            NameFr = p_language.NameFr;
            NameEn = p_language.NameEn;
        }

        /// <summary>
        /// Returns the number of rows inserted. A null list or a duplicate Id throws and nothing
        /// of the list is kept.
        /// </summary>
        public static int Insert(SQLiteConnection p_cn, List<LanguageInfo> p_languages)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_languages.Select(x => new TableLanguage(x)));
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
        /// Every language in the order received, named in the given language, none selected.
        /// </summary>
        public static List<LanguageItem> GetAll(SQLiteConnection p_cn, string p_language)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return UtilityConverter.Convert(cn.Query<TableLanguage>(string.Format("select * from [{0}] order by rowid", DBManager.TableNameLanguage)))
                    .Select(x => new LanguageItem() { Id = x.Id, Name = x.GetName(p_language) })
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
    }
}
