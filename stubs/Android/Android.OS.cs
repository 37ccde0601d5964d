// Stand-in for the Android framework (Mono.Android): Android.OS, Android.Net, Android.Provider,
// Android.Preferences, Android.Telephony, Android.Util, Android.Text and Android (Manifest, Resource).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;

namespace Android.OS
{
    public interface IBinder { }

    /// <summary>Marks values an Intent or Bundle may carry as a parcelable.</summary>
    public interface IParcelable { }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
    }

    /// <summary>Typed key/value storage for intent extras and saved state.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        internal void Put(string key, object value) => map[key] = value;
        T Get<T>(string key, T defaultValue) => map.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public bool ContainsKey(string key) => map.ContainsKey(key);

        public string GetString(string key) => Get<string>(key, null);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
    }

    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            /// <summary>
            /// This is always "9" here, while on a device it gives the Android release that is
            /// running.
            /// </summary>
            public static string Release => "9";
        }

        /// <summary>
        /// Manufacturer and Model are fixed strings here, while on a device they come from its
        /// build.
        /// </summary>
        public static string Manufacturer => "GarteDor";
        public static string Model => "AndroidDevice";
    }

    /// <summary>Named by StartupActivity's using alias only.</summary>
    public class Environment : Java.Lang.Object { }

    /// <summary>A field type in GeocoderService, never assigned.</summary>
    public class ResultReceiver : Java.Lang.Object { }

    public class SystemClock : Java.Lang.Object
    {
        /// <summary>Milliseconds since boot, the clock AlarmType.ElapsedRealtime alarms use.</summary>
        public static long ElapsedRealtime() => System.Environment.TickCount64;
    }

    public abstract class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Nothing vibrates here; the call is only recorded through Device.Record.
        /// </summary>
        public void Vibrate(long milliseconds) => Device.Record("vibrate " + milliseconds + " ms");
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        sealed class StringUri : Uri
        {
            readonly string text;
            internal StringUri(string p_text) { text = p_text; }
            public override string ToString() => text;
        }
    }
}

namespace Android.Provider
{
    public class Settings : Java.Lang.Object
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        /// <summary>The app's default preferences, kept in a file under the HOME folder.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Open(context.PackageName + "_preferences");
    }
}

namespace Android.Telephony
{
    /// <summary>The SIM as the device settings (Device.SimCountryIso, Device.Line1Number) describe it.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public string SimCountryIso => Device.SimCountryIso;
        public string Line1Number => Device.Line1Number;
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    /// <summary>The attributes of a layout element, handed to a view's (Context, IAttributeSet) constructor.</summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    /// <summary>Writes to standard error as "D/tag: message", leaving standard output to the device runner.</summary>
    public class Log
    {
        static int Write(char level, string tag, string msg)
        {
            // A null message writes an empty text and returns 0 here, where Android throws. The
            // count returned is the message's length, while Android returns the bytes written to
            // the log.
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return msg?.Length ?? 0;
        }

        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write('D', tag, string.Format(format, args));
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write('E', tag, string.Format(format, args));
    }

    public class Patterns : Java.Lang.Object
    {
        /// <summary>Android's EMAIL_ADDRESS pattern.</summary>
        public static Java.Util.Regex.Pattern EmailAddress { get; } = Java.Util.Regex.Pattern.Compile(
            @"[a-zA-Z0-9+._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence { }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }

        public IEditable Editable { get; }
    }

    /// <summary>A snapshot of a text view's text, handed to watchers and filters.</summary>
    internal sealed class TextSnapshot : Java.Lang.Object, IEditable
    {
        readonly string text;

        internal TextSnapshot(string p_text) { text = p_text ?? ""; }

        public int Length() => text.Length;
        public override string ToString() => text;
    }
}

namespace Android.Text.Method
{
    /// <summary>Shows a password field's text as dots; RegisterCellActivity imports this namespace, no type of it.</summary>
    public class PasswordTransformationMethod : Java.Lang.Object { }
}

namespace Android
{
    public class Manifest : Java.Lang.Object
    {
        public class Permission : Java.Lang.Object
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AddVoicemail = "com.android.voicemail.permission.ADD_VOICEMAIL";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string ProcessOutgoingCalls = "android.permission.PROCESS_OUTGOING_CALLS";
            public const string ReadCallLog = "android.permission.READ_CALL_LOG";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string UseSip = "android.permission.USE_SIP";
            public const string WriteCallLog = "android.permission.WRITE_CALL_LOG";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resources (android.R) the project and the stand-in name.</summary>
    public class Resource : Java.Lang.Object
    {
        public class Id : Java.Lang.Object
        {
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Content = 16908290;
            public const int Message = 16908299;
            public const int Text1 = 16908308;
            public const int Title = 16908310;
        }

        public class String : Java.Lang.Object
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
        }
    }
}
