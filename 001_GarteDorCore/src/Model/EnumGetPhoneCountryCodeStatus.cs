/*
 * Status codes for the phone country code request: 0 success, -1 error.
 */
namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

	public enum EnumGetPhoneCountryCodeStatus : int
    {
        Ok = 0,
        Error = -1,
    }
}
