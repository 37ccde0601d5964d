// Stand-in for the Android framework (Mono.Android): Android.Content, .PM and .Res as the project calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    /// <summary>
    /// The app's view of the device. Every Context (Application, Activity, Service) shares the one
    /// stand-in device kept by AppHost: its activity stack, services, receivers and system services.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual PM.PackageManager PackageManager => AppHost.PackageManager;
        public virtual string PackageName => AppHost.Manifest.Package;
        public virtual Res.Resources Resources => AppHost.Resources;
        /// <summary>
        /// A new theme object is returned on each read, unlike Android, where a context keeps and
        /// returns the same theme.
        /// </summary>
        public virtual Res.Resources.Theme Theme => new Res.Resources.Theme();

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>The system service of that name (LayoutInflater, LocationManager, AlarmManager...), or null.</summary>
        public virtual Java.Lang.Object GetSystemService(string name) => AppHost.SystemService(this, name);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => AppHost.RegisterReceiver(this, receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AppHost.UnregisterReceiver(receiver);
        public virtual void SendBroadcast(Intent intent) => AppHost.SendBroadcast(intent);

        public virtual void StartActivity(Intent intent) => AppHost.StartActivity(intent);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual ComponentName StartService(Intent service) => AppHost.StartService(service);
        public virtual bool StopService(Intent name) => AppHost.StopService(name.ComponentType);
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => AppHost.BindService(service, conn, flags);
        public virtual void UnbindService(IServiceConnection conn) => AppHost.UnbindService(conn);
    }

    public class ContextWrapper : Context
    {
        protected ContextWrapper() { }
        /// <summary>
        /// The base context is only stored, and every call still goes to the shared device state,
        /// unlike Android's ContextWrapper, which forwards its calls to the base.
        /// </summary>
        public ContextWrapper(Context @base) { BaseContext = @base; }

        public Context BaseContext { get; }
    }

    [Flags]
    public enum ActivityFlags { ClearTask = 0x8000, ClearTop = 0x4000000, NewTask = 0x10000000 }

    [Flags]
    public enum Bind { None = 0, AutoCreate = 1 }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    /// <summary>An intent: the target activity/service type or an action, flags and extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The packageContext argument is ignored and only the type is kept, whereas Android builds
        /// the component name from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        /// <summary>The class the intent names explicitly, or null.</summary>
        internal Type ComponentType { get; }

        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }

        /// <summary>Null until an extra is put, as on Android.</summary>
        public Bundle Extras => extras;

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetData(Net.Uri data) { Data = data; return this; }

        Intent Put(string name, object value) { (extras ??= new Bundle()).Put(name, value); return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "")
            + (ComponentType != null ? "cmp=" + ComponentType.FullName + " " : "") + "}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter(string action) { actions.Add(action); }

        public bool HasAction(string action) => actions.Contains(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }

        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        /// <summary>-1 positive, -2 negative, -3 neutral.</summary>
        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 0x80 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    /// <summary>Knows the one installed package: the app, as its AndroidManifest.xml describes it.</summary>
    public abstract class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var m = AppHost.Manifest;
            if (packageName != m.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = m.Package, VersionName = m.VersionName, VersionCode = m.VersionCode };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's resources, read through the resource table (designer numbers, XML values).</summary>
    public class Resources : Java.Lang.Object
    {
        internal Resources() { }

        public string GetString(int id) => ResourceTable.String(id);
        public string[] GetStringArray(int id) => ResourceTable.StringArray(id);
        public int GetColor(int id) => Graphics.Color.ParseColor(ResourceTable.String(id, "color")).ToArgb();

        /// <summary>Accepts "name", "type/name" or "package:type/name"; 0 when there is no such resource.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored and any package prefix is dropped, so only the app's own table
            // is searched, whereas Android looks in the named package.
            name = name.Substring(name.IndexOf(':') + 1);
            int slash = name.IndexOf('/');
            return slash < 0 ? ResourceTable.Id(defType, name) : ResourceTable.Id(name.Substring(0, slash), name.Substring(slash + 1));
        }

        /// <summary>Fills a dimen/integer/float value: Float (dp/sp/px units ignored) and Data.</summary>
        public void GetValue(int id, TypedValue outValue, bool resolveRefs)
        {
            // Type is never set and Data gets the truncated number, whereas Android sets Type and
            // packs a dimension's value and unit into Data.
            ResourceTable.TryName(id, out string type, out _);
            string s = ResourceTable.String(id, type);
            outValue.String = s;
            string n = new string(s.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            if (float.TryParse(n, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f))
            {
                outValue.Float = f;
                outValue.Data = (int)f;
            }
        }

        public Stream OpenRawResource(int id) => File.OpenRead(ResourceTable.FilePath(id)
            ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x8")));

        /// <summary>
        /// Holds no attributes or styles: ObtainStyledAttributes reads only the element's own
        /// values and ignores defStyleAttr and defStyleRes, whereas Android also falls back to the
        /// style and the theme.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            /// <summary>The element's values for the given attribute ids (app: attributes of custom views).</summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) =>
                new TypedArray(attrs.Select(a => set is AttributeSet s && ResourceTable.TryName(a, out string t, out string n) && t == "attr" ? s.Find(n) : null).ToArray());
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly string[] values;

        internal TypedArray(string[] p_values) { values = p_values; }

        string Raw(int index) => index >= 0 && index < values.Length ? values[index] : null;

        public string GetString(int index) => ResourceTable.Resolve(Raw(index));
        public bool GetBoolean(int index, bool defValue) => bool.TryParse(GetString(index), out bool b) ? b : defValue;
        public int GetInt(int index, int defValue) => int.TryParse(GetString(index), out int i) ? i : defValue;
        public int GetResourceId(int index, int defValue) { int id = ResourceTable.Reference(Raw(index)); return id != 0 ? id : defValue; }
        /// <summary>
        /// Does nothing, whereas Android hands the array back to a pool and it must not be used
        /// afterwards; here it stays readable.
        /// </summary>
        public void Recycle() { }
    }
}
