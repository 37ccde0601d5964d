namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;


	/// <summary>
	/// Backed by short, so every value must fit in -32768..32767.
	/// </summary>
	public enum EnumSuggestionsStatus : short
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1,
	}


    /// <summary>
    /// Zero means success and 100 a rejected session, the same codes as the other request enums.
    /// </summary>
    public enum EnumStartCallStatus : int
    {
        Ok = 0, 
        InvalidSession = 100,
        Error = -1,
        // The screens use these names for the same codes.
        OK = Ok,
        PASSENGER_NOT_FOUND = InvalidSession,
        NOT_OK = Error,
    }

    public enum EnumHeartbeatStatus : int
    {
        Success = 0,
        InvalidSession = 100,
        Error = -1,
    }

    /// <summary>
    /// Body of the heartbeat action; no screen sends it, so no field is known.
    /// </summary>
    public class HeartbeatRequest
    {
    }

    /// <summary>
    /// Carries only status and message.
    /// </summary>
    public class HeartbeatResponse : BaseResponse<EnumHeartbeatStatus>
    {
    }
}
