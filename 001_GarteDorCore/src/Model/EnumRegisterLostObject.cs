namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    #region Enumerations

    /// <summary>
    /// Uses the same three codes as the other request results.
    /// </summary>
    public enum EnumRegisterLostObject : int
    {
        Ok = 0,
        InvalidSession = 100,
        Error = -1,
        // The screens use these names for the same codes.
        OK = Ok,
        SessionExpired = InvalidSession,
    }
	#endregion
}
