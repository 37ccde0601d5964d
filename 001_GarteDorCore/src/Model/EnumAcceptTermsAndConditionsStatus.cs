/*
 * Statuses for accepting terms, stored as short: 0 ok, 100 invalid session, -1 error.
 */
namespace GarteDor.Core.Model
{
	public enum EnumAcceptTermsAndConditionsStatus : short
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1
	}
}
