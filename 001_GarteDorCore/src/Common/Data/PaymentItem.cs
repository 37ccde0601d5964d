/*
 * Plain holder of a payment id and name, with a selection flag.
 */
namespace GarteDor.Core.Common.Data
{
    public class PaymentItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }        
    }
}
