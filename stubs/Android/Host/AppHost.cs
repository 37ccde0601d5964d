// Stand-in for the Android framework (Mono.Android): the device side of the app — activity stack,
// dialogs, services, receivers, alarms and system services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Telephony;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Host
{
    /// <summary>
    /// The state behind every Context. The activity stack and the dialog list are touched on the
    /// main thread only; receivers, services and alarms are locked because senders run anywhere.
    /// </summary>
    internal static class AppHost
    {
        internal static readonly List<Activity> Activities = new List<Activity>();   // bottom first
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();         // showing, oldest first
        static readonly List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly List<(IServiceConnection connection, Type service)> bindings = new List<(IServiceConnection, Type)>();
        static readonly Dictionary<string, Timer> alarms = new Dictionary<string, Timer>();
        static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object>();
        static ManifestInfo manifest;
        static Resources resources;
        static PackageManager packageManager;

        internal static Activity Top => Activities.LastOrDefault();

        /// <summary>The top dialog over the top activity (or over no activity), or null.</summary>
        internal static Dialog TopDialog => Dialogs.LastOrDefault(d => d.Context == Top || !(d.Context is Activity));

        internal static Resources Resources => resources ??= new Resources();
        internal static PackageManager PackageManager => packageManager ??= new InstalledPackage();

        sealed class InstalledPackage : PackageManager { }

        internal sealed class ManifestInfo
        {
            internal string Package, VersionName;
            internal int VersionCode;
        }

        /// <summary>
        /// Package and version from Properties/AndroidManifest.xml beside the app (Device.ManifestPath);
        /// without one, the build tools' defaults: the assembly name in lower case, version "1.0" (1).
        /// </summary>
        internal static ManifestInfo Manifest => manifest ??= ReadManifest();

        static ManifestInfo ReadManifest()
        {
            string path = Device.ManifestPath ?? Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
            var m = new ManifestInfo { Package = Device.AppAssembly?.GetName().Name.ToLowerInvariant(), VersionName = "1.0", VersionCode = 1 };
            if (!File.Exists(path)) return m;
            XElement root = XDocument.Load(path).Root;
            XNamespace a = "http://schemas.android.com/apk/res/android";
            m.Package = (string)root.Attribute("package") ?? m.Package;
            m.VersionName = (string)root.Attribute(a + "versionName") ?? m.VersionName;
            m.VersionCode = (int?)root.Attribute(a + "versionCode") ?? m.VersionCode;
            return m;
        }

        internal static Java.Lang.Object SystemService(Context context, string name)
        {
            if (name == Context.LayoutInflaterService) return LayoutInflater.From(context);
            lock (systemServices)
            {
                if (systemServices.TryGetValue(name, out Java.Lang.Object s)) return s;
                s = name switch
                {
                    Context.AlarmService => new AlarmManager(),
                    Context.InputMethodService => new InputMethodManager(),
                    Context.LocationService => new LocationManager(),
                    Context.NotificationService => new NotificationManager(),
                    Context.TelephonyService => new TelephonyManager(),
                    Context.VibratorService => new DeviceVibrator(),
                    _ => null,
                };
                if (s != null) systemServices[name] = s;
                return s;
            }
        }

        sealed class DeviceVibrator : Android.OS.Vibrator { }

        // ---- activities ----

        /// <summary>An intent naming an activity type is launched on the main thread; any other is only reported.</summary>
        internal static void StartActivity(Intent intent)
        {
            if (intent.ComponentType == null) MainThread.Post(() => Device.OnExternalActivity(intent));
            else MainThread.Post(() => Launch(intent));
        }

        /// <summary>
        /// ClearTop finishes the activities above an instance of the type and that instance; the new
        /// activity is created (OnCreate, then OnResume unless it finished), the previous one paused
        /// and, if it is NoHistory, finished.
        /// </summary>
        static void Launch(Intent intent)
        {
            Type t = intent.ComponentType;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int i = Activities.FindLastIndex(a => a.GetType() == t);
                while (i >= 0 && Activities.Count > i) Destroy(Top);
            }
            if ((intent.Flags & (ActivityFlags.ClearTask | ActivityFlags.NewTask)) == (ActivityFlags.ClearTask | ActivityFlags.NewTask))
                while (Top != null) Destroy(Top);
            Activity previous = Top;
            var activity = (Activity)Activator.CreateInstance(t);
            activity.Intent = intent;
            previous?.PerformPause();
            Activities.Add(activity);
            Device.OnActivityStarted(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing && Top == activity) activity.PerformResume();
            if (previous != null && !previous.destroyed && previous.NoHistory) Destroy(previous);
        }

        internal static void Finish(Activity activity) => MainThread.Post(() =>
        {
            if (activity.destroyed) return;
            bool wasTop = Top == activity;
            Destroy(activity);
            if (wasTop) Top?.PerformResume();
        });

        static void Destroy(Activity activity)
        {
            foreach (Dialog d in Dialogs.Where(d => d.Context == activity).ToArray())
            {
                d.Detach();
                Dialogs.Remove(d);
            }
            Activities.Remove(activity);
            try { activity.PerformDestroy(); }
            finally
            {
                lock (receivers) receivers.RemoveAll(r => r.context == activity);
                Device.OnActivityFinished(activity);
            }
        }

        /// <summary>Back cancels the top dialog if it is cancelable, otherwise goes to the top activity's OnBackPressed.</summary>
        internal static void Back()
        {
            Dialog d = TopDialog;
            if (d != null) { if (d.cancelable) d.Cancel(); }
            else Top?.OnBackPressed();
        }

        internal static void DialogShown(Dialog d)
        {
            Dialogs.Add(d);
            Device.OnDialogShown(d);
        }

        internal static void DialogDismissed(Dialog d)
        {
            Dialogs.Remove(d);
            Device.OnDialogDismissed(d);
        }

        internal static void ShowToast(string text) => Device.OnToast(text);

        // ---- broadcasts ----

        internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add((context, receiver, filter));
            return null;
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
                if (receivers.RemoveAll(r => r.receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>Delivered on the main thread to each registration whose filter has the action and that is still registered then.</summary>
        internal static void SendBroadcast(Intent intent) => MainThread.Post(() =>
        {
            (Context context, BroadcastReceiver receiver, IntentFilter filter)[] targets;
            lock (receivers) targets = receivers.Where(r => intent.Action != null && r.filter.HasAction(intent.Action)).ToArray();
            foreach (var r in targets)
            {
                lock (receivers) if (!receivers.Contains(r)) continue;
                r.receiver.OnReceive(r.context, intent);
            }
        });

        // ---- services ----

        static Type Explicit(Intent intent) => intent.ComponentType ?? throw new ArgumentException("Service Intent must be explicit: " + intent);

        static Service Running(Type t) { lock (services) return services.TryGetValue(t, out Service s) ? s : null; }

        /// <summary>The running instance of a service type, or a new one (constructed, OnCreate) on the main thread.</summary>
        static Service Obtain(Type t)
        {
            Service s = Running(t);
            if (s != null) return s;
            s = (Service)Activator.CreateInstance(t);
            lock (services) services[t] = s;
            s.OnCreate();
            return s;
        }

        internal static ComponentName StartService(Intent intent)
        {
            Type t = Explicit(intent);
            MainThread.Post(() =>
            {
                Service s = Obtain(t);
                s.started = true;
                s.OnStartCommand(intent, 0, 1);
            });
            return new ComponentName(Manifest.Package, t.FullName);
        }

        internal static bool StopService(Type t)
        {
            Service s = Running(t);
            if (s != null) MainThread.Post(() => DestroyService(s));
            return s != null;
        }

        internal static void DestroyService(Service s)
        {
            lock (services)
            {
                if (!services.TryGetValue(s.GetType(), out Service r) || r != s) return;
                services.Remove(s.GetType());
            }
            s.OnDestroy();
        }

        /// <summary>OnBind, then the connection's OnServiceConnected, on the main thread; AutoCreate creates the service.</summary>
        internal static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            Type t = Explicit(intent);
            MainThread.Post(() =>
            {
                Service s = (flags & Bind.AutoCreate) != 0 ? Obtain(t) : Running(t);
                if (s == null) return;
                lock (bindings) bindings.Add((connection, t));
                connection.OnServiceConnected(new ComponentName(Manifest.Package, t.FullName), s.OnBind(intent));
            });
            return true;
        }

        /// <summary>A service only bound (never started) is destroyed when its last connection goes.</summary>
        internal static void UnbindService(IServiceConnection connection) => MainThread.Post(() =>
        {
            Type[] left;
            lock (bindings)
            {
                left = bindings.Where(b => b.connection == connection).Select(b => b.service).ToArray();
                bindings.RemoveAll(b => b.connection == connection);
            }
            foreach (Type t in left)
            {
                Service s = Running(t);
                bool bound;
                lock (bindings) bound = bindings.Any(b => b.service == t);
                if (s != null && !s.started && !bound) DestroyService(s);
            }
        });

        // ---- alarms ----

        /// <summary>(Re)sets the alarm of a pending intent: a timer that sends it after the delay, then each period.</summary>
        internal static void SetAlarm(PendingIntent operation, long delayMillis, long periodMillis)
        {
            lock (alarms)
            {
                if (alarms.Remove(operation.Key, out Timer old)) old.Dispose();
                alarms[operation.Key] = new Timer(_ => operation.Send(), null, Math.Max(0, delayMillis), periodMillis > 0 ? periodMillis : Timeout.Infinite);
            }
        }

        internal static void CancelAlarm(PendingIntent operation)
        {
            lock (alarms) if (alarms.Remove(operation.Key, out Timer t)) t.Dispose();
        }

        /// <summary>Tears the app down (activities and services destroyed, alarms cancelled) and forgets all state.</summary>
        internal static void Reset()
        {
            if (MainThread.IsRunning)
                try
                {
                    MainThread.Invoke(() =>
                    {
                        while (Top != null) Destroy(Top);
                        Service[] all;
                        lock (services) all = services.Values.ToArray();
                        foreach (Service s in all) DestroyService(s);
                    });
                }
                catch (Exception e) { Device.ReportCrash(e); }
            MainThread.Stop();
            lock (alarms) { foreach (Timer t in alarms.Values) t.Dispose(); alarms.Clear(); }
            lock (receivers) receivers.Clear();
            lock (services) services.Clear();
            lock (bindings) bindings.Clear();
            lock (systemServices) systemServices.Clear();
            Activities.Clear();
            Dialogs.Clear();
            manifest = null;
            resources = null;
            Application.Clear();
            SharedPreferences.Reset();
            ResourceTable.Reset();
            LayoutBuilder.Reset();
        }
    }
}
