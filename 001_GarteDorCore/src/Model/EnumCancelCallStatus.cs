/*
 * Cancel outcomes, with ReservationNotFound (-2) kept apart from the general Error (-1).
 */
namespace GarteDor.Core.Model
{
	public enum EnumCancelCallStatus
	{
		Ok = 0,
		InvalidSession = 100,
		ReservationNotFound = -2,
		Error = -1
	}
}
