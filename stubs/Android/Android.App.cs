// Stand-in for the Android framework (Mono.Android): Android.App as the project calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// An activity hosted by the stand-in's stack (AppHost): created by type, then OnCreate(null) and
    /// OnResume; OnPause/OnDestroy when it is left, finished or cleared. Its window holds the view
    /// tree that SetContentView inflates; fragments declared in it follow its lifecycle.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        Window window;
        FragmentManager fragmentManager;
        internal readonly List<HostedFragment> fragments = new List<HostedFragment>();
        internal bool created, resumed, destroyed;

        public Activity() { }

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public Window Window => window ??= new Window(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        public View CurrentFocus => Window.DecorView.FindFocus();

        /// <summary>[Activity(NoHistory = true)] on this very class, as the manifest entry has it.</summary>
        internal bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>(false)?.NoHistory == true;

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Runs at once on the main thread, otherwise queues the action there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (MainThread.IsCurrent) action(); else MainThread.Post(action);
        }

        /// <summary>The activity is destroyed once the main thread gets to it, as on Android.</summary>
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AppHost.Finish(this);
        }

        public virtual void OnBackPressed() => Finish();
        /// <summary>
        /// Empty here, so no transition is applied; on Android this sets the enter and exit
        /// animations for the activity change that was just started or finished.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }

        /// <summary>Attaches a fragment the inflater met and brings it up to the activity's state.</summary>
        internal View AddFragment(HostedFragment fragment, int id, string tag, LayoutInflater inflater, ViewGroup container)
        {
            fragments.Add(fragment);
            fragment.Attach(this, id, tag);
            View v = inflater == null ? null : fragment.CreateView(inflater, container);
            if (created) fragment.Dispatch(FragmentState.ActivityCreated);
            if (resumed) fragment.Dispatch(FragmentState.Resumed);
            return v;
        }

        void Dispatch(FragmentState state)
        {
            foreach (HostedFragment f in fragments.ToArray()) f.Dispatch(state);
        }

        internal void PerformCreate()
        {
            // The bundle is always null here, while Android passes the saved state when an
            // activity is recreated. Android also throws SuperNotCalledException when an override
            // skips base.OnCreate, and this stub makes no such check.
            OnCreate(null);
            created = true;
            Dispatch(FragmentState.ActivityCreated);
        }

        internal void PerformResume()
        {
            if (resumed || destroyed) return;
            resumed = true;
            OnResume();
            Dispatch(FragmentState.Resumed);
        }

        internal void PerformPause()
        {
            if (!resumed) return;
            resumed = false;
            Dispatch(FragmentState.Paused);
            OnPause();
        }

        internal void PerformDestroy()
        {
            PerformPause();
            destroyed = true;
            IsFinishing = true;
            Dispatch(FragmentState.Destroyed);
            OnDestroy();
        }
    }

    public class Application : ContextWrapper
    {
        /// <summary>Set as soon as the app's Application exists, before anything else is constructed.</summary>
        public static Context Context { get; private set; }

        public Application() { Context = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : this() { }

        public virtual void OnCreate() { }

        internal static void Clear() => Context = null;
    }

    public abstract class Service : ContextWrapper
    {
        internal bool started;

        protected Service() { }

        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }

        /// <summary>
        /// Only records a line here. On Android the service becomes a foreground service, and the
        /// notification stays in the status bar until the service stops or leaves the foreground.
        /// </summary>
        public void StartForeground(int id, Notification notification) => Device.Record("foreground " + GetType().Name + ": " + notification.TickerText);
        public void StopSelf() => AppHost.StopService(GetType());
    }

    /// <summary>Handles each started intent in turn on its own worker thread, then stops itself.</summary>
    public abstract class IntentService : Service
    {
        readonly Queue<(Intent intent, object token)> pending = new Queue<(Intent, object)>();
        bool working;

        protected IntentService() { }
        protected IntentService(string name) { }

        protected abstract void OnHandleIntent(Intent intent);

        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (pending)
            {
                pending.Enqueue((intent, MainThread.BeginWork()));
                if (working) return StartCommandResult.NotSticky;
                working = true;
            }
            new System.Threading.Thread(Work) { IsBackground = true, Name = GetType().Name }.Start();
            return StartCommandResult.NotSticky;
        }

        void Work()
        {
            while (true)
            {
                (Intent intent, object token) item;
                lock (pending) item = pending.Dequeue();
                try { OnHandleIntent(item.intent); }
                catch (Exception e) { Device.ReportCrash(e); }
                bool done;
                lock (pending) { done = pending.Count == 0; if (done) working = false; }
                // The stop is queued before the work is counted done, so WaitIdle sees no gap.
                if (done) MainThread.Post(() => { lock (pending) if (working) return; AppHost.DestroyService(this); });
                MainThread.EndWork(item.token);
                if (done) return;
            }
        }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool ClearTaskOnLaunch { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }

        public string Name { get; }
        public string Value { get; set; }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, CancelCurrent = 0x10000000, NoCreate = 0x20000000, OneShot = 0x40000000 }

    /// <summary>Alarms are timers that send their PendingIntent when due (and again each interval).</summary>
    public class AlarmManager : Java.Lang.Object
    {
        internal AlarmManager() { }

        static long Delay(AlarmType type, long triggerAtMillis) => triggerAtMillis - (type == AlarmType.Rtc || type == AlarmType.RtcWakeup
            ? Java.Lang.JavaSystem.CurrentTimeMillis() : SystemClock.ElapsedRealtime());

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => AppHost.SetAlarm(operation, Delay(type, triggerAtMillis), 0);
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            AppHost.SetAlarm(operation, Delay(type, triggerAtMillis), intervalMillis);
        public void Cancel(PendingIntent operation) => AppHost.CancelAlarm(operation);
    }

    /// <summary>An intent kept to be sent later: starts its activity or service, or broadcasts it.</summary>
    public class PendingIntent : Java.Lang.Object
    {
        readonly char kind;
        readonly Context context;
        readonly int requestCode;

        PendingIntent(char p_kind, Context p_context, int p_requestCode, Intent p_intent)
        {
            kind = p_kind; context = p_context; requestCode = p_requestCode; Intent = p_intent;
        }

        internal Intent Intent { get; }

        /// <summary>Android's identity of a pending intent: kind, request code, component, action and data.</summary>
        internal string Key => kind + "/" + requestCode + "/" + Intent.ComponentType?.FullName + "/" + Intent.Action + "/" + Intent.Data;

        /// <summary>
        /// The flags are ignored in this stub. NoCreate never yields null when no matching pending
        /// intent exists, as it does on Android, and UpdateCurrent, CancelCurrent and OneShot have
        /// no effect.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent('a', context, requestCode, intent);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent('s', context, requestCode, intent);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent('b', context, requestCode, intent);

        public void Send()
        {
            if (kind == 'a') context.StartActivity(Intent);
            else if (kind == 's') context.StartService(Intent);
            else context.SendBroadcast(Intent);
        }
    }

    public class Notification : Java.Lang.Object
    {
        public Notification(int icon, string tickerText) { TickerText = tickerText; }
        public Notification(int icon, string tickerText, long when) : this(icon, tickerText) { }

        internal string TickerText { get; }
        internal string Title { get; private set; }
        internal string Text { get; private set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle; Text = contentText;
        }
    }

    /// <summary>Posted notifications are recorded (Device.Records).</summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }

        /// <summary>
        /// Only records the title and text. On Android the notification is posted to the status bar
        /// and replaces any earlier one with the same id.
        /// </summary>
        public void Notify(int id, Notification notification) => Device.Record("notification " + id + ": " + notification.Title + " - " + notification.Text);
    }

    /// <summary>
    /// A window over an activity. Show() runs OnCreate once, then OnStart, and makes it the top
    /// window the harness sees; Dismiss/Cancel take it away.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created;
        internal bool cancelable = true;
        internal string title;

        public Dialog(Context context) : this(context, 0) { }
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
        }

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            OnStart();
            IsShowing = true;
            AppHost.DialogShown(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OnStop();
            AppHost.DialogDismissed(this);
        }

        public virtual void Cancel() => Dismiss();

        /// <summary>Taken off the screen with its activity, without callbacks (Android leaks the window).</summary>
        internal void Detach() => IsShowing = false;

        public void SetCancelable(bool flag) => cancelable = flag;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public void SetContentView(View view) => Window.SetContentView(view);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// Always returns true and changes nothing. On Android it returns whether the feature is
        /// supported, and it throws when called after content has been added.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        /// <summary>
        /// Empty here; on Android this sets the drawable shown for the given window feature.
        /// </summary>
        public void SetFeatureDrawableResource(int featureId, int resId) { }
        public void SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
        public void SetTitle(string title) => this.title = title;
    }

    /// <summary>
    /// What an AlertDialog.Builder (either namespace) collected, and the window content made from
    /// it: title (android:id/title), message (android:id/message), an optional body view and the
    /// buttons button1/button2/button3 (positive/negative/neutral). A button runs its listener,
    /// then dismisses the dialog.
    /// </summary>
    internal sealed class AlertParams
    {
        internal readonly Context Context;
        internal string Title, Message;
        internal bool Cancelable = true;
        internal View Body;
        readonly string[] texts = new string[3];
        readonly Action<Dialog, int>[] clicks = new Action<Dialog, int>[3];

        internal AlertParams(Context p_context) { Context = p_context; }

        internal string Text(int resId) => Context.GetString(resId);

        internal void Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            texts[-1 - which] = text;
            clicks[-1 - which] = (d, w) => handler?.Invoke(d, new DialogClickEventArgs(w));
        }

        internal void Button(int which, string text, IDialogInterfaceOnClickListener listener)
        {
            texts[-1 - which] = text;
            clicks[-1 - which] = (d, w) => listener?.OnClick(d, w);
        }

        internal void Build(Dialog dialog)
        {
            Context c = dialog.Context;
            var root = new LinearLayout(c) { Orientation = Orientation.Vertical };
            if (Title != null) root.AddView(new TextView(c) { Id = Resource.Id.Title, Text = Title });
            if (Message != null) root.AddView(new TextView(c) { Id = Resource.Id.Message, Text = Message });
            if (Body != null) root.AddView(Body);
            for (int i = 0; i < 3; i++)
            {
                if (texts[i] == null) continue;
                int which = -1 - i;
                Action<Dialog, int> click = clicks[i];
                var b = new Button(c) { Id = Resource.Id.Button1 + i, Text = texts[i] };
                b.Click += (s, e) => { click(dialog, which); dialog.Dismiss(); };
                root.AddView(b);
            }
            dialog.SetContentView(root);
            dialog.SetCancelable(Cancelable);
            dialog.title = Title;
        }
    }

    public class AlertDialog : Dialog
    {
        internal AlertParams P;

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            P?.Build(this);
        }

        /// <summary>
        /// Empty here, so no icon appears; on Android the icon shows beside the dialog title.
        /// </summary>
        public void SetIcon(int resId) { }

        public class Builder : Java.Lang.Object
        {
            readonly AlertParams p;

            public Builder(Context context) { p = new AlertParams(context); }
            /// <summary>
            /// The theme id is dropped in this stub, while Android applies it to the built dialog.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Builder SetTitle(int titleId) { p.Title = p.Text(titleId); return this; }
            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetMessage(int messageId) { p.Message = p.Text(messageId); return this; }
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { p.Button(-1, p.Text(textId), handler); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { p.Button(-1, text, handler); return this; }
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) { p.Button(-1, p.Text(textId), listener); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { p.Button(-2, p.Text(textId), handler); return this; }

            public AlertDialog Create() => new AlertDialog(p.Context) { P = p };

            public AlertDialog Show()
            {
                AlertDialog d = Create();
                d.Show();
                return d;
            }
        }
    }

    /// <summary>A waiting window: its message shows as android:id/message, and it has no buttons.</summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        /// <summary>
        /// The indeterminate argument is ignored and no progress indicator is built. On Android the
        /// dialog shows a spinner or a progress bar.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context)
            {
                P = new AlertParams(context) { Title = string.IsNullOrEmpty(title) ? null : title, Message = message, Cancelable = cancelable }
            };
            d.Show();
            return d;
        }
    }

    /// <summary>Positive (OK) raises DateSet with the picker's date; the harness sets it with DatePicker.UpdateDate.</summary>
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth) { }

        public DatePickerDialog(Context context, int themeResId, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context, themeResId)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            P = new AlertParams(context) { Body = DatePicker };
            P.Button(-1, P.Text(Resource.String.Ok), (s, e) =>
                callBack?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
            P.Button(-2, P.Text(Resource.String.Cancel), (EventHandler<DialogClickEventArgs>)null);
        }

        public DatePicker DatePicker { get; }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    /// <summary>Positive (OK) raises TimeSet with the picker's time; the harness sets it with TimePicker Hour/Minute.</summary>
    public class TimePickerDialog : AlertDialog
    {
        readonly TimePicker picker;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : this(context, 0, callBack, hourOfDay, minute, is24HourView) { }

        public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : base(context, themeResId)
        {
            picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            P = new AlertParams(context) { Body = picker };
            P.Button(-1, P.Text(Resource.String.Ok), (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(picker, picker.Hour, picker.Minute)));
            P.Button(-2, P.Text(Resource.String.Cancel), (EventHandler<DialogClickEventArgs>)null);
        }

        public void UpdateTime(int hourOfDay, int minute) { picker.Hour = hourOfDay; picker.Minute = minute; }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }

            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    internal enum FragmentState { ActivityCreated, Resumed, Paused, Destroyed }

    /// <summary>
    /// What the activity host drives on both kinds of fragment (Android.App and Support V4): OnAttach,
    /// OnCreate and OnCreateView when placed, then the activity's lifecycle.
    /// </summary>
    public abstract class HostedFragment : Java.Lang.Object
    {
        internal HostedFragment() { }

        internal Activity host;
        public Context Context => host;
        public View View { get; private set; }
        public int Id { get; private set; }
        public string Tag { get; private set; }

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        internal void Attach(Activity p_host, int id, string tag)
        {
            host = p_host; Id = id; Tag = tag;
            OnAttach(p_host);
            // The saved state is always null here, while Android passes the fragment's saved
            // bundle when it is recreated.
            OnCreate(null);
        }

        internal View CreateView(LayoutInflater inflater, ViewGroup container) => View = OnCreateView(inflater, container, null);

        internal void Dispatch(FragmentState state)
        {
            if (state == FragmentState.ActivityCreated) OnActivityCreated(null);
            else if (state == FragmentState.Resumed) OnResume();
            else if (state == FragmentState.Paused) OnPause();
            else { OnDestroy(); OnDetach(); }
        }
    }

    /// <summary>A framework fragment.</summary>
    public class Fragment : HostedFragment
    {
        public Fragment() { }

        public Activity Activity => host;
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public void Show(FragmentManager manager, string tag)
        {
            // Attaches the fragment and shows its dialog at once. On Android, Show commits a
            // fragment transaction that runs later, and OnCreateDialog is called during that later
            // lifecycle pass, not within Show.
            manager.Host.AddFragment(this, 0, tag, null, null);
            Dialog = OnCreateDialog(null);
            Dialog.Show();
        }
    }

    /// <summary>Finds the framework fragments of its activity.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Host;

        internal FragmentManager(Activity host) { Host = host; }

        public Fragment FindFragmentById(int id) => Host.fragments.OfType<Fragment>().LastOrDefault(f => f.Id == id);
        public T FindFragmentById<T>(int id) where T : Fragment => (T)FindFragmentById(id);
    }
}
