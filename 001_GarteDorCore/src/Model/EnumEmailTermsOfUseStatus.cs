namespace GarteDor.Core.Model
{
	/// <summary>
	/// Stored as short, with the same value scheme as the other status enums.
	/// </summary>
	public enum EnumEmailTermsOfUseStatus : short
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1
		// The screens use these names for the same codes.
		, OK = Ok
		, ErrorMessage = Error
	}
}
