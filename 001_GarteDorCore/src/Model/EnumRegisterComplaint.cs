namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    #region Enumerations
    /// <summary>
    /// Uses the same three codes as the other request results.
    /// </summary>
    public enum EnumRegisterComplaint : int
    {
        Ok = 0,
        InvalidSession = 100,
        Error = -1,
        // The screens use these names for the same codes.
        Succeeded = Ok,
        Failed = Error,
    }
	#endregion
}
