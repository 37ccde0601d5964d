namespace GarteDor.Core.Model
{
	/// <summary>
	/// Wait is 1 and is neither success nor failure.
	/// </summary>
	public enum EnumEstimationStatus
	{
		Ok = 0,
		Wait = 1,
		InvalidSession = 100,
		Error = -1
		// The screens use these names for the same codes.
		, OK = Ok
		, WAIT = Wait
		, PASSENGER_NOT_FOUND = InvalidSession
		, NOT_OK = Error
		, Succeeded = Ok
		, Waiting = Wait
		, Failed = Error
	}
}
