namespace GarteDor.Droid.Common
{
	/// <summary>
	/// Result of the start-up application check, broadcast as the "status" extra with action 0. The
	/// numbers follow EnumCheckApplicationStatus where the meanings match.
	/// </summary>
	public enum EnumApplicationState
	{
		Ok = 0,
		NewVersionOptional = 1,
		NewVersionRequire = 2,
		NotRegistered = 100,
		Error = -1
	}
}
