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
	}
}
