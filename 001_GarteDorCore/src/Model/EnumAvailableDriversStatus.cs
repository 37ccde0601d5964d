namespace GarteDor.Core.Model
{
	/// <summary>
	/// Negative values are failures, 0 and 1 are not.
	/// </summary>
	public enum EnumAvailableDriversStatus
	{
		Ok = 0,
		Redirect = 1,
		InvalidSession = 100,
		Error = -1,
		TooMuchRequests = -2
		// The screens use these names for the same codes.
		, NewServiceUrl = Redirect
		, Exception = Error
		// A code of its own, since the screen has a branch for it beside Exception.
		, ConfigurationFileNotFound = -3
	}
}
