/*
 * Compile-time constants feeding the activity and application attributes and the default dispatch
 * address.
 */
namespace GarteDor.Droid.Ht
{
    /// <summary>
    /// Application specific constants.
    /// </summary>
    public class Consts
    {
        public const string ServiceDispatchUrl  = "https://dispatch.example/services/MobileDispatch.svc";
        /// <summary>
        /// Host and scheme must stay constants because attribute arguments only accept compile-time
        /// values.
        /// </summary>
        public const string DataHost            = "dispatch.example";
        public const string DataScheme          = "https";
        public const string GoogleMapKey        = "YOUR_GOOGLE_MAPS_API_KEY";
    }
	
}
