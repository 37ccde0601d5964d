using System.Collections.Generic;
using System.Linq;
using SQLite;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;

namespace GarteDor.Core.DB
{
    /// <summary>
    /// One row per payment method of the application data.
    /// </summary>
    [Table(DBManager.TableNamePayment)]
    public class TablePayment
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string NameFr { get; set; }
        public string NameEn { get; set; }
        public int Order { get; set; }

        public TablePayment()
        {
        }
        /// <summary>
        /// PaymentInfo calls the key ID; the column is Id, as in PaymentItem.
        /// </summary>
        public TablePayment(PaymentInfo p_payment)
        {
            Id = p_payment.ID;
            NameFr = p_payment.NameFr;
            NameEn = p_payment.NameEn;
            Order = p_payment.Order;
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
        public static int Insert(SQLiteConnection p_cn, List<PaymentInfo> p_payments)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.InsertAll(p_payments.Select(x => new TablePayment(x)));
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
        /// Every payment, in display order, none selected.
        /// </summary>
        public static List<PaymentItem> GetAll(SQLiteConnection p_cn, string p_language)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = (p_cn == null) ? DBManager.GetConnection() : p_cn;
                return cn.Table<TablePayment>().OrderBy(x => x.Order).ToList()
                    .Select(x => new PaymentItem() { Id = x.Id, Name = x.GetName(p_language) })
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
        /// The names of the given payments in display order, joined by the connector, for example
        /// "Cash, Visa" with ", ". Unknown ids are skipped; null ids give "".
        /// </summary>
        public static string GetPaymentsNames(SQLiteConnection p_cn, int[] p_payment_ids, string p_connector, string p_language)
        {
            if (p_payment_ids == null) return "";

            return string.Join(p_connector, GetAll(p_cn, p_language).Where(x => p_payment_ids.Contains(x.Id)).Select(x => x.Name));
        }
    }
}
