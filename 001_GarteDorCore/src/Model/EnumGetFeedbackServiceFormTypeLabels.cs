namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

	public enum EnumGetFeedbackServiceFormTypeLabels : int
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1,
		// The screens use these names for the same codes.
		OK = Ok,
		ErrorMessage = Error,
	}
}
