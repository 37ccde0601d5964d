namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    /// <summary>
    /// Backed by short, unlike most status enums here, which are int.
    /// </summary>
    public enum EnumMyCallsStatus : short
    {
        Ok = 0,
        InvalidSession = 100,
        Error = -1,
        // The screens use these names for the same codes.
        OK = Ok,
        PASSENGER_NOT_FOUND = InvalidSession,
        NOT_OK = Error,
    }
}
