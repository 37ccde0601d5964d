/*
 * Status codes for the service icons request; 100 marks an invalid session.
 */
namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

	public enum EnumGetServiceIconsStatus : int
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1,
	}
}
