namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    public enum EnumRegistrationStatus : int
    {
        Success = 0,
        CellAlreadyUsed = 1,
        Failed = -1, 
        // The screens use these names for the same codes.
        NotValidApplication = Failed,
        ServerError = Failed,
    }

    /// <summary>
    /// OK is 1 here, not 0, so a zero value from an unset field never reads as success.
    /// </summary>
    public enum EnumLoginStatus : int
    {
        Failed = -1,
        OK = 1,
        Redirect = 2,
        NeedUpgrade = -3,
        Incompatible = -4,
		ServerError = -2,
		NoServer = -30,
    }

    /// <summary>
    /// Body of the enterprise login action; no screen sends it, so no field is known.
    /// </summary>
    public class LoginRequest
    {
    }

    /// <summary>
    /// Carries only status and message.
    /// </summary>
    public class LoginResponse : BaseResponse<EnumLoginStatus>
    {
    }
}
