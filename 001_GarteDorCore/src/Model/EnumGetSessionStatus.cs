namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    /// <summary>
    /// Invalid at -10 sits apart from Error at -1, so a bad session is never read as a plain
    /// failure.
    /// </summary>
    public enum EnumGetSessionStatus : int
    {
        Success = 0,
        Error = -1,
        Invalid = -10,
        // The screens use these names for the same codes.
        Ok = Success,
    }
}
