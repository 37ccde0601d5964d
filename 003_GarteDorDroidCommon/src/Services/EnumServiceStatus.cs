namespace GarteDor.Droid.Common.Services
{
    /// <summary>
    /// Where LocationServiceSingleton is in the start and bind lifecycle. Stopped is the default, so
    /// the first Start goes ahead.
    /// </summary>
    public enum EnumServiceStatus
    {
        Stopped,
        Invalid,
        Started,
        Connected,
        Disconnected
    }
}
