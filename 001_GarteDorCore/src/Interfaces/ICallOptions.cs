/*
 * Callbacks for choosing a vehicle type or payment method, or editing the driver note.
 */
namespace GarteDor.Core.Interfaces
{
	public interface ICallOptions
	{
		void OnVehicleTypeSelect();
		void OnPaymentMethodSelect();
		void OnDriverNoteEdit(string p_note);
	}
}
