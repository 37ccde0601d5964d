/*
 * Immutable pair of vehicle text and payment text, set once in the constructor.
 */
namespace GarteDor.Core.Common.Data
{
    public class VehicleAndPayments
    {
        public string Vehicle { get; private set; }
        public string Payment { get; private set; }

        public VehicleAndPayments(string p_vehicle, string p_payment)
        {
            Vehicle = p_vehicle;
            Payment = p_payment;
        }
    }
}
