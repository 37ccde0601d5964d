// Stand-in for the Android framework (Mono.Android): the namespaces Core's DBManager imports.
// The full stand-in replaces these placeholders with the types the app's files use.
namespace Java.Net { public class URI : Java.Lang.Object { } }
namespace Android.Telephony { public class TelephonyManager : Java.Lang.Object { } }
namespace Android.Content { public abstract class Context : Java.Lang.Object { } }
namespace Android.Content.PM { public abstract class PackageManager : Java.Lang.Object { } }
