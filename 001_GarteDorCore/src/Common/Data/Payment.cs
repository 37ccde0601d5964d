/*
 * Holds a payment's id and name, assigned at construction.
 */
namespace GarteDor.Core.Common.Data
{
    public class Payment
    {
        public int Id { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Only constructor: both values are required, and neither is validated.
        /// </summary>
        public Payment(int p_id, string p_name)
        {
            Id = p_id;
            Name = p_name;

        }

    }
}
