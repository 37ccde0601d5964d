// Stand-in for the phone (the device runner's part of the host): plays the user's hand on the app
// through the Android stand-in's harness (Android.Host.Device) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Host;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace GarteDor.Stubs.AndroidDevice
{
    /// <summary>
    /// The phone: starts the app as a tap on its icon does, then runs commands, one a line, and
    /// prints what happens. Toasts, activities, dialogs, records and crashes are printed as they
    /// happen; after each command it waits for the app to become idle.
    /// </summary>
    public class Phone
    {
        public const string DefaultDispatchUrl = "http://127.0.0.1:5080/dispatch";
        public const string Commands = "screen | tap ID | tap positive|negative|neutral | tap ID N | type ID TEXT | back | gps LAT LON | gps off|on | map LAT LON | mylocation | marker N | pick DATE|TIME | wait MS | quit";

        readonly List<string> log = new List<string>();
        readonly TextWriter echo;

        /// <param name="p_echo">Where each line goes as it is printed (the console), or null.</param>
        public Phone(TextWriter p_echo = null)
        {
            echo = p_echo;
        }

        /// <summary>How long a command waits for the app to become idle, in milliseconds.</summary>
        public int IdleTimeout { get; set; } = 15000;

        /// <summary>Every line printed so far: command answers and events.</summary>
        public IReadOnlyList<string> Log { get { lock (log) return log.ToArray(); } }

        void print(string p_line)
        {
            lock (log)
            {
                log.Add(p_line);
                echo?.WriteLine(p_line);
            }
        }

        /// <summary>Runs an action, waits for the app to become idle, and returns what was printed meanwhile.</summary>
        string during(Action p_action)
        {
            int l_from = Log.Count;
            try { p_action(); }
            catch (Exception e) { print("error: " + e.GetType().Name + ": " + e.Message); }
            if (MainThread.IsRunning && !Device.WaitIdle(IdleTimeout)) print("busy: the app is not idle after " + IdleTimeout + " ms");
            return string.Join("\n", Log.Skip(l_from));
        }

        /// <summary>
        /// Sets the dispatch address (GARTEDOR_DISPATCH_URL), starts the app's Application and its
        /// launcher activity; returns what was printed.
        /// </summary>
        public string Start(string p_dispatch_url = DefaultDispatchUrl)
        {
            Environment.SetEnvironmentVariable("GARTEDOR_DISPATCH_URL", p_dispatch_url);
            Device.ToastShown += t => print("toast: " + t);
            Device.ActivityStarted += a => print("activity: " + a.GetType().Name);
            Device.ActivityFinished += a => print("finished: " + a.GetType().Name);
            Device.DialogShown += d => print("dialog: " + (Device.TitleOf(d) ?? d.GetType().Name) + " " + (d.FindViewById(Android.Resource.Id.Message) as TextView)?.Text);
            Device.DialogDismissed += d => print("dismissed: " + (Device.TitleOf(d) ?? d.GetType().Name));
            Device.ExternalActivityStarted += i => print("external: " + i.Action + " " + i.Data);
            Device.Recorded += r => print("record: " + r);
            Device.Crashed += e => print("crash: " + e.GetType().Name + ": " + e.Message);
            return during(() =>
            {
                Device.Start(Assembly.Load("GarteDor.Droid.Ht"));
                Device.StartLauncher();
            });
        }

        /// <summary>Ends the app and resets the device.</summary>
        public void Stop()
        {
            Device.Reset();
        }

        /// <summary>Runs one command line; returns what it printed (the screen, a refusal, the events it caused).</summary>
        public string Execute(string p_line)
        {
            string[] w = p_line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            if (w[0] == "quit") { Stop(); return ""; }
            return during(() =>
            {
                string l_refusal = run(w);
                if (l_refusal != null) print(l_refusal);
            });
        }

        /// <summary>Runs a command; null when done, else why it could not be done.</summary>
        string run(string[] w)
        {
            string l_arg = w.Length > 1 ? w[1] : null;
            switch (w[0])
            {
                case "screen":
                    print(Screen());
                    return null;
                case "tap" when l_arg == "positive" || l_arg == "negative" || l_arg == "neutral":
                    return Device.Press(l_arg) ? null : "no " + l_arg + " button on screen";
                case "tap" when w.Length == 3:
                    return Device.TapItem(l_arg, int.Parse(w[2])) ? null : "cannot tap item " + w[2] + " of " + l_arg;
                case "tap" when l_arg != null:
                    View l_view = Device.FindView(l_arg);
                    if (l_view == null) return "no view " + l_arg + " on screen";
                    if (!Device.Run(() => l_view.IsShown && l_view.Enabled)) return "cannot tap " + l_arg + " (hidden or disabled)";
                    Device.Tap(l_view);
                    return null;
                case "type" when l_arg != null:
                    return Device.Type(l_arg, w.Length > 2 ? w[2] : "") ? null : "cannot type into " + l_arg;
                case "back":
                    Device.Back();
                    return null;
                case "gps" when w.Length == 3:
                    Device.SetLocation(number(l_arg), number(w[2]));
                    return null;
                case "gps" when l_arg == "off" || l_arg == "on":
                    Device.GpsEnabled = l_arg == "on";
                    return null;
                case "map" when w.Length == 3:
                    return Device.DragMap(number(l_arg), number(w[2])) ? null : "no map on screen";
                case "mylocation":
                    return Device.TapMyLocationButton() ? null : "no my-location button on screen";
                case "marker" when l_arg != null:
                    return Device.TapMarker(int.Parse(l_arg)) ? null : "no marker " + l_arg + " on the map";
                case "pick" when l_arg != null:
                    return Device.Pick(l_arg) ? null : "no date (yyyy-MM-dd) or time (HH:mm) picker on screen for " + l_arg;
                case "wait" when l_arg != null:
                    Thread.Sleep(int.Parse(l_arg));
                    return null;
                default:
                    return "commands: " + Commands;
            }
        }

        static double number(string p_text)
        {
            return double.Parse(p_text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The top window: its activity or dialog, then each view (id name, type, text, hint, state),
        /// list rows, and the map's camera and markers.
        /// </summary>
        public string Screen()
        {
            return Device.Run(() =>
            {
                Activity l_activity = Device.TopActivity;
                Dialog l_dialog = Device.TopDialog;
                if (l_activity == null && l_dialog == null) return "(nothing on screen)";
                StringBuilder sb = new StringBuilder();
                sb.Append(l_dialog != null ? "dialog \"" + Device.TitleOf(l_dialog) + "\" over " + l_activity?.GetType().Name : "activity " + l_activity.GetType().Name);
                ViewGroup l_root = (ViewGroup)Device.TopView;
                for (int i = 0; i < l_root.ChildCount; i++) dump(sb, l_root.GetChildAt(i), 1, null);
                GoogleMap l_map = l_dialog == null ? Device.Map : null;
                if (l_map != null)
                {
                    sb.Append("\n  map: camera " + latLng(l_map.CameraPosition.Target) + " zoom " + l_map.CameraPosition.Zoom.ToString(CultureInfo.InvariantCulture));
                    IReadOnlyList<Marker> l_markers = Device.Markers;
                    for (int i = 0; i < l_markers.Count; i++)
                        sb.Append("\n    marker " + i + ": \"" + l_markers[i].Title + "\" \"" + l_markers[i].Snippet + "\" at " + latLng(l_markers[i].Position) + (l_markers[i].IsInfoWindowShown ? " info shown" : ""));
                }
                return sb.ToString();
            });
        }

        static string latLng(LatLng p_position)
        {
            return p_position == null ? "-" : p_position.Latitude.ToString("0.######", CultureInfo.InvariantCulture) + "," + p_position.Longitude.ToString("0.######", CultureInfo.InvariantCulture);
        }

        /// <summary>One line per view; plain framework containers without an id are left out (their children are not). Hidden views show no children.</summary>
        static void dump(StringBuilder sb, View v, int p_depth, string p_row)
        {
            string l_id = Device.IdName(v.Id);
            bool l_list = v is AdapterView && !(v is Spinner) || v is RecyclerView;
            if (l_id != null || p_row != null || l_list || !(v is ViewGroup) || v is DatePicker || v is TimePicker || v.GetType().Assembly != typeof(View).Assembly || v.Visibility != ViewStates.Visible)
            {
                sb.Append('\n').Append(' ', 2 * p_depth).Append(p_row).Append(describe(v, l_id));
                p_depth++;
            }
            if (v.Visibility != ViewStates.Visible || !(v is ViewGroup g)) return;
            for (int i = 0; i < g.ChildCount; i++)
                dump(sb, g.GetChildAt(i), p_depth, l_list ? "row " + i + ": " : null);
        }

        static string describe(View v, string p_id)
        {
            List<string> l_parts = new List<string>();
            if (p_id != null) l_parts.Add("#" + p_id);
            l_parts.Add(v.GetType().Name);
            if (v is TextView t && t.Text.Length > 0) l_parts.Add("\"" + t.Text + "\"");
            if (v is TextView h && !string.IsNullOrEmpty(h.Hint)) l_parts.Add("hint=\"" + h.Hint + "\"");
            if (v is TextInputLayout il)
            {
                if (!string.IsNullOrEmpty(il.Hint)) l_parts.Add("hint=\"" + il.Hint + "\"");
                if (!string.IsNullOrEmpty(il.Error)) l_parts.Add("error=\"" + il.Error + "\"");
            }
            if (v is CompoundButton c) l_parts.Add(c.Checked ? "checked" : "unchecked");
            if (v is RatingBar r) l_parts.Add("rating=" + r.Rating.ToString(CultureInfo.InvariantCulture));
            if (v is Spinner s) l_parts.Add("selected=" + s.SelectedItemPosition);
            if (v is DatePicker dp) l_parts.Add("date=" + new DateTime(dp.Year, dp.Month + 1, dp.DayOfMonth).ToString("yyyy-MM-dd"));
            if (v is Android.Webkit.WebView w && Device.PageOf(w) != null) l_parts.Add("page=\"" + Device.PageOf(w) + "\"");
            if (v is TimePicker tp) l_parts.Add("time=" + tp.Hour.ToString("00") + ":" + tp.Minute.ToString("00"));
            if (v.Visibility != ViewStates.Visible) l_parts.Add("(" + v.Visibility.ToString().ToLowerInvariant() + ")");
            if (!v.Enabled) l_parts.Add("disabled");
            if (v.IsFocused) l_parts.Add("focused");
            if (v is AutoCompleteTextView ac && ac.IsPopupShowing)
                l_parts.Add("suggestions: " + string.Join(", ", Enumerable.Range(0, ac.Adapter.Count).Select(i => i + " \"" + suggestion(ac.Adapter, i) + "\"")));
            return string.Join(" ", l_parts);
        }

        static string suggestion(IListAdapter p_adapter, int p_index)
        {
            Java.Lang.Object l_item = p_adapter.GetItem(p_index);
            return p_adapter is IFilterable f ? f.Filter.ConvertResultToString(l_item) : l_item?.ToString();
        }
    }
}
