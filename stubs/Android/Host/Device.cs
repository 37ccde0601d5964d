// Stand-in for the Android framework (Mono.Android): the harness API that plays the phone for the
// device runner (stubs/AndroidDevice) and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// The phone: its settings, the app's start, the screen and the user's hand. Members that read
    /// or touch the app run on its main thread and wait. Events are raised on the main thread.
    /// One app runs at a time; Reset() ends it and forgets all state (the next test starts clean).
    /// </summary>
    public static class Device
    {
        // ---- device settings (read by the framework API when the app asks) ----

        public static string SimCountryIso { get; set; } = "ca";
        public static string Line1Number { get; set; } = "";
        public static bool GpsEnabled { get; set; } = true;
        /// <summary>A ConnectionResult code; Success (0) by default.</summary>
        public static int PlayServicesStatus { get; set; }
        /// <summary>The last position fix (LocationManager.GetLastKnownLocation); null when there is none.</summary>
        public static Location LastKnownLocation { get; set; }
        /// <summary>What the Geocoder knows: addresses with their position and lines; by default the gazetteer file beside this assembly.</summary>
        public static List<Address> Addresses { get; } = Gazetteer();
        /// <summary>The Resources folder; by default the one beside the running program.</summary>
        public static string ResourceRoot { get; set; }
        /// <summary>The app's AndroidManifest.xml; by default Properties/AndroidManifest.xml beside the running program.</summary>
        public static string ManifestPath { get; set; }

        public static Assembly AppAssembly { get; private set; }

        // ---- what happened ----

        static readonly List<string> toasts = new List<string>(), records = new List<string>();
        static readonly List<Exception> crashes = new List<Exception>();

        public static IReadOnlyList<string> Toasts { get { lock (toasts) return toasts.ToArray(); } }
        /// <summary>Notifications, vibrations, foreground services.</summary>
        public static IReadOnlyList<string> Records { get { lock (records) return records.ToArray(); } }
        /// <summary>Exceptions nothing caught on the main thread or in a service: on a phone, crashes.</summary>
        public static IReadOnlyList<Exception> Crashes { get { lock (crashes) return crashes.ToArray(); } }

        public static event Action<string> ToastShown;
        public static event Action<string> Recorded;
        public static event Action<Exception> Crashed;
        public static event Action<Activity> ActivityStarted;
        public static event Action<Activity> ActivityFinished;
        /// <summary>An intent no app activity answers (browser, store, settings...).</summary>
        public static event Action<Intent> ExternalActivityStarted;
        public static event Action<Dialog> DialogShown;
        public static event Action<Dialog> DialogDismissed;

        internal static void OnToast(string text)
        {
            lock (toasts) toasts.Add(text);
            ToastShown?.Invoke(text);
        }

        internal static void Record(string what)
        {
            lock (records) records.Add(what);
            Recorded?.Invoke(what);
        }

        internal static void OnActivityStarted(Activity a) => ActivityStarted?.Invoke(a);
        internal static void OnActivityFinished(Activity a) => ActivityFinished?.Invoke(a);
        internal static void OnExternalActivity(Intent i) => ExternalActivityStarted?.Invoke(i);
        internal static void OnDialogShown(Dialog d) => DialogShown?.Invoke(d);
        internal static void OnDialogDismissed(Dialog d) => DialogDismissed?.Invoke(d);

        internal static void ReportCrash(Exception e)
        {
            lock (crashes) crashes.Add(e);
            Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: " + e);
            Crashed?.Invoke(e);
        }

        // ---- the app ----

        /// <summary>
        /// Starts the main thread and the app of the assembly: its Application subclass (the one marked
        /// [Application] if there are several) is created
        /// through its (IntPtr, JniHandleOwnership) constructor, then OnCreate runs.
        /// </summary>
        public static Application Start(Assembly appAssembly)
        {
            AppAssembly = appAssembly;
            // The app's own files folder always exists on a phone; here it is Personal ($HOME/Documents on Linux).
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            Type[] apps = appAssembly.GetTypes().Where(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            Type appType = apps.FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute), false)) ?? apps.Single();
            MainThread.Start();
            return MainThread.Invoke(() =>
            {
                var app = (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                app.OnCreate();
                return app;
            });
        }

        /// <summary>Starts the activity marked [Activity(MainLauncher = true)], as a tap on the app icon does.</summary>
        public static void StartLauncher()
        {
            Type launcher = AppAssembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
            Run(() => Application.Context.StartActivity(new Intent(Application.Context, launcher).AddFlags(ActivityFlags.NewTask)));
        }

        public static void Run(Action action) => MainThread.Invoke(action);
        public static T Run<T>(Func<T> func) => MainThread.Invoke(func);
        public static void Post(Action action) => MainThread.Post(action);
        public static bool WaitIdle(int timeoutMillis = 10000) => MainThread.WaitIdle(timeoutMillis);
        public static bool WaitFor(Func<bool> condition, int timeoutMillis = 10000) => MainThread.WaitFor(condition, timeoutMillis);

        /// <summary>Ends the app (activities and services destroyed, alarms cancelled), stops the main thread, and resets every setting and record.</summary>
        public static void Reset()
        {
            AppHost.Reset();
            AppAssembly = null;
            SimCountryIso = "ca";
            Line1Number = "";
            GpsEnabled = true;
            PlayServicesStatus = 0;
            LastKnownLocation = null;
            lock (Addresses) { Addresses.Clear(); Addresses.AddRange(Gazetteer()); }
            GoogleMap.All.Clear();
            ResourceRoot = null;
            ManifestPath = null;
            lock (toasts) toasts.Clear();
            lock (records) records.Clear();
            lock (crashes) crashes.Clear();
            ToastShown = null; Recorded = null; Crashed = null; ActivityStarted = null; ActivityFinished = null;
            ExternalActivityStarted = null; DialogShown = null; DialogDismissed = null;
        }

        // ---- the screen ----

        public static IReadOnlyList<Activity> Activities => Run(() => AppHost.Activities.ToArray());
        public static Activity TopActivity => Run(() => AppHost.Top);
        /// <summary>The dialog shown over the top activity, or null.</summary>
        public static Dialog TopDialog => Run(() => AppHost.TopDialog);
        /// <summary>The root view of the top window: the top dialog's, else the top activity's.</summary>
        public static View TopView => Run(() => AppHost.TopDialog?.Window.DecorView ?? AppHost.Top?.Window.DecorView);

        /// <summary>What a web view shows: the page address it loaded, else the markup it was given.</summary>
        public static string PageOf(WebView view) => view.Url ?? view.Data;

        /// <summary>A dialog's title as SetTitle or the builder gave it.</summary>
        public static string TitleOf(Dialog dialog) => dialog.title;

        /// <summary>The name of a view id (as in the layouts), or its number in hex.</summary>
        public static string IdName(int id) => id == View.NoId ? null : ResourceTable.NameOf(id);

        public static int IdNumber(string name) => ResourceTable.Id("id", name);

        /// <summary>
        /// The first view with that id name in the top window, or null. "drop/autocomplete" names
        /// the view inside the first "drop" (for ids that repeat, as in two views of one layout).
        /// </summary>
        public static View FindView(string idName) => Run(() => idName.Split('/').Aggregate(TopView, (v, name) => v?.FindViewById(IdNumber(name))));

        /// <summary>The map the top activity shows (the last one handed out), or null.</summary>
        public static GoogleMap Map => Run(() => GoogleMap.All.LastOrDefault(m => m.Activity == AppHost.Top && AppHost.Top != null));

        public static IReadOnlyList<Marker> Markers => Run(() => Map?.markers.ToArray() ?? new Marker[0]);

        /// <summary>
        /// Gazetteer.txt beside this assembly: one address a line, "latitude TAB longitude TAB line 0
        /// TAB line 1 ..."; lines starting with # are comments.
        /// </summary>
        static List<Address> Gazetteer()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Device).Assembly.Location), "gazetteer.txt");
            var list = new List<Address>();
            foreach (string[] f in System.IO.File.ReadLines(path).Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split('\t')))
            {
                var a = new Address(Java.Util.Locale.Default) { Latitude = double.Parse(f[0], System.Globalization.CultureInfo.InvariantCulture), Longitude = double.Parse(f[1], System.Globalization.CultureInfo.InvariantCulture) };
                for (int i = 2; i < f.Length; i++) a.SetAddressLine(i - 2, f[i]);
                list.Add(a);
            }
            return list;
        }

        // ---- the user's hand ----

        /// <summary>Runs a user action on the main thread; what the app throws is a crash (Crashes), and the action reports false.</summary>
        static bool Act(Func<bool> action) => Run(() =>
        {
            try { return action(); }
            catch (Exception e) { ReportCrash(e); return false; }
        });

        /// <summary>Taps a view: false when it is not shown or disabled. A text field takes the focus.</summary>
        public static bool Tap(View view) => Act(() =>
        {
            if (view == null || !view.IsShown || !view.Enabled) return false;
            if (view is EditText) view.RequestFocus();
            view.PerformClick();
            return true;
        });

        public static bool Tap(string idName) => Tap(FindView(idName));

        /// <summary>
        /// Taps item N of a list: a RecyclerView row (the row or its first clickable part), a
        /// ListView row (ItemClick), a Spinner entry, an AutoCompleteTextView suggestion, or child N
        /// of another view group.
        /// </summary>
        public static bool TapItem(string idName, int position) => Act(() =>
        {
            View v = FindView(idName);
            if (v == null || !v.IsShown) return false;
            switch (v)
            {
                case AutoCompleteTextView ac:
                    if (ac.Adapter == null || position >= ac.Adapter.Count) return false;
                    ac.ListSelection = position;
                    ac.PerformCompletion();
                    return true;
                case Spinner sp:
                    if (sp.Adapter == null || position >= sp.Adapter.Count) return false;
                    sp.SetSelection(position);
                    return true;
                case AdapterView av:
                    return av.GetChildAt(position) is View row && av.PerformItemClick(row, position, av.RawAdapter.GetItemId(position));
                case RecyclerView rv:
                    View item = rv.FindViewHolderForAdapterPosition(position)?.ItemView;
                    View target = item?.Find(x => x.HasClickHandler || x is CompoundButton) ?? item;
                    return target != null && Tap(target);
                case ViewGroup g:
                    return Tap(g.GetChildAt(position));
                default:
                    return false;
            }
        });

        /// <summary>Presses a button of the top dialog: "positive", "negative" or "neutral".</summary>
        public static bool Press(string which) => Act(() =>
        {
            int index = Array.IndexOf(new[] { "positive", "negative", "neutral" }, which);
            View b = index < 0 ? null : AppHost.TopDialog?.FindViewById(global::Android.Resource.Id.Button1 + index);
            return b != null && Tap(b);
        });

        /// <summary>
        /// Types into a text field: it takes the focus, then its text is replaced. On a rating bar
        /// the text is the number of stars the thumb sets.
        /// </summary>
        public static bool Type(string idName, string text) => Act(() =>
        {
            if (FindView(idName) is RatingBar r)
            {
                if (!r.IsShown || !r.Enabled || !float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float stars)) return false;
                r.Rating = stars;
                return true;
            }
            if (!(FindView(idName) is TextView t) || !t.IsShown || !t.Enabled) return false;
            t.RequestFocus();
            t.Text = text;
            return true;
        });

        /// <summary>
        /// Sets the top picker dialog's value as the user's thumb would: a date "yyyy-MM-dd" on a
        /// DatePickerDialog, a time "HH:mm" on a TimePickerDialog. False for another window.
        /// </summary>
        public static bool Pick(string value) => Act(() =>
        {
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            if (AppHost.TopDialog is DatePickerDialog dd && DateTime.TryParseExact(value, "yyyy-MM-dd", culture, System.Globalization.DateTimeStyles.None, out DateTime d))
                dd.DatePicker.UpdateDate(d.Year, d.Month - 1, d.Day);
            else if (AppHost.TopDialog is TimePickerDialog td && TimeSpan.TryParseExact(value, "h\\:mm", culture, out TimeSpan t))
                td.UpdateTime(t.Hours, t.Minutes);
            else
                return false;
            return true;
        });

        /// <summary>The Back key.</summary>
        public static void Back() => Act(() => { AppHost.Back(); return true; });

        /// <summary>A position fix: becomes the last known location and goes to the location listeners and to the top activity's map.</summary>
        public static void SetLocation(double latitude, double longitude)
        {
            var fix = new Location(LocationManager.GpsProvider) { Latitude = latitude, Longitude = longitude, Accuracy = 5, Time = Java.Lang.JavaSystem.CurrentTimeMillis() };
            LastKnownLocation = fix;
            if (MainThread.IsRunning && Application.Context != null)
            {
                ((LocationManager)Application.Context.GetSystemService(Context.LocationService)).Deliver(fix);
                Post(() => Map?.OnMyLocation(fix));
            }
        }

        /// <summary>
        /// A finger drag of the top activity's map that ends with the camera on the position: touch
        /// Down, Move and Up go from the window's root down to the map's view (so a wrapper on that
        /// path sees them), the camera target moves with the Move and CameraChange is raised before
        /// the Up. False when no map is shown in the top window.
        /// </summary>
        public static bool DragMap(double latitude, double longitude) => Act(() =>
        {
            GoogleMap map = Map;
            View target = map?.View ?? map?.Activity.Window.DecorView;
            if (target == null || !target.IsShown || target.RootView != TopView) return false;
            View root = target.RootView;
            root.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, target));
            map.UserMove(new LatLng(latitude, longitude));
            root.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, target));
            root.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, target));
            return true;
        });

        /// <summary>Taps the top map's my-location button: false when the map or the button is not shown.</summary>
        public static bool TapMyLocationButton() => Act(() => Map is GoogleMap m && m.View?.IsShown != false && AppHost.TopDialog == null && m.TapMyLocationButton());

        /// <summary>Taps marker N of the top map (Markers, in the order they were added).</summary>
        public static bool TapMarker(int index) => Act(() =>
        {
            Marker[] markers = Map?.markers.ToArray() ?? new Marker[0];
            if (index < 0 || index >= markers.Length || AppHost.TopDialog != null) return false;
            Map.TapMarker(markers[index]);
            return true;
        });
    }
}
