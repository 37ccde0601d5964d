/*
 * Shows the user's calls in a vertical list and drives their periodic refresh through the host
 * activity. A one-shot timer calls onTick, which marks a refresh as pending and asks the host's
 * IMyCallListFragment.OnTick for new data. The host pushes results with SetCalls and then calls
 * Reschedule, which clears the pending flag and arms the next tick only while the fragment is
 * resumed. OnResume fires a tick at once and OnPause stops the timer, so polling runs only while
 * the screen is in front. A tapped row is mapped back to its call and reported to the host by
 * reservation UID.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Gms.Maps;
using System.Threading;
using Android.Content.PM;
using Android.App;
using Android.Support.V4.Content;
using Android.Widget;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.UI;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Graphics;
using GarteDor.Droid.Common.Dialogs;
using GarteDor.Core.Interfaces;
using System.Collections.Concurrent;

namespace GarteDor.Droid.Common.Fragments
{
    public class MyCallsFragment : Android.App.Fragment
    {
        /// <summary>
        /// Implemented by the host activity: OnTick asks it to refresh the list, and OnItemClick
        /// reports which call was tapped.
        /// </summary>
        public interface IMyCallListFragment
        {
            void OnTick();

            void OnItemClick(string p_reservation_uid);
        }


        /// <summary>
        /// Null when the activity does not implement IMyCallListFragment; ticks and taps then do
        /// nothing.
        /// </summary>
        private IMyCallListFragment _interface;
        /// <summary>
        /// Created on the first OnResume and reused on later resumes. With AutoReset off it fires
        /// once per Start, so each tick needs a Reschedule before another can follow.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// True between OnResume and OnPause; only then does Reschedule start the timer.
        /// </summary>
        private volatile bool resumed;
        /// <summary>
        /// True from a tick until the host's Reschedule; a resume then leaves the restart to it.
        /// </summary>
        private volatile bool refreshPending;
        private CallsStatusAdapter adapter;
        private RecyclerView recyclerView;
        private TextView emptyView;
        private ProgressBar progress;
        private View topLineSeparator;
        private string sessionUID;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_calls_list, container, false);

            var prefs = new BasePreferences(view.Context);
            sessionUID = prefs.GetSessionUID();
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            emptyView = view.FindViewById<TextView>(Resource.Id.empty);
            progress = view.FindViewById<ProgressBar>(Resource.Id.progress);

            // Must run after recyclerView is found, because it attaches the layout manager and the
            // adapter to it.
            initRecyclerView(view.Context);

            topLineSeparator = view.FindViewById(Resource.Id.line_separator);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The as cast leaves _interface null instead of throwing when the activity lacks the
            // interface. OnActivityCreated comes before OnResume in the lifecycle, so the first
            // tick already sees the host.
            _interface = Activity as IMyCallListFragment;
        }

        public override void OnResume()
        {
            base.OnResume();
            resumed = true;
            if (timer == null)
            {
                timer = new System.Timers.Timer();
                // The interval is read from cached app settings only when the timer is built, so a
                // later change to the setting does not reach an existing timer.
                timer.Interval = Cache.AppSettings.IntervalMultipleCallsStatus;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so onTick and the
                // host's OnTick run off the UI thread.
                timer.Elapsed += onTick;
                timer.AutoReset = false;
            }
            // Refreshes right away on resume instead of waiting a full interval, unless a refresh
            // still waits for its reply; sender and args are unused by onTick.
            if (!refreshPending)
                onTick(null, null);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Stopping on pause keeps ticks from firing while the screen is hidden, and Reschedule
            // leaves the timer stopped; OnResume restarts them by calling onTick.
            resumed = false;
            if (timer != null)
            {
                timer.Stop();
            }
        }

        public override void OnDestroy()
        {
            if (timer != null)
            {
                // Close stops the timer and releases it.
                timer.Close();
            }
            base.OnDestroy();
        }

        public void HideProgress()
        {
            // Invisible rather than Gone keeps the bar's space in the layout, so the views around
            // it do not move.
            progress.Visibility = ViewStates.Invisible;
        }

        public void ShowProgress()
        {
            progress.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Arms the single next tick after the host finishes a refresh, while the fragment is
        /// resumed; throws if called before OnResume has created the timer.
        /// </summary>
        public void Reschedule()
        {
            refreshPending = false;
            if (resumed)
                timer.Start();
        }


        public void SetCalls(List<Call> p_new_calls)
        {
            // The adapter keeps this list reference, not a copy; NotifyDataSetChanged then rebinds
            // every visible row.
            adapter.Calls = p_new_calls;
            this.adapter.NotifyDataSetChanged();
           
        }

        public void ShowCallsList()
        {
            // Switches from the empty view to the list the first time only; repeat calls change
            // nothing.
            if (recyclerView.Visibility != ViewStates.Visible)
            {
                recyclerView.Visibility = ViewStates.Visible;
                emptyView.Visibility = ViewStates.Gone;
            }
        }

        public void ShowTopLineSeparator()
        {
            topLineSeparator.Visibility = ViewStates.Visible;
        }

        private void onTick(object sender, ElapsedEventArgs e)
        {
            // Without a host, nothing is marked pending, so a later OnResume still fires its
            // immediate tick.
            if (_interface != null)
            {
                // Set before the host is called, so that a host which answers synchronously and
                // calls Reschedule still ends with the flag cleared.
                refreshPending = true;
                _interface.OnTick();
            }
        }

        private void onItemClick(int p_position)
        {
            if (_interface != null)
            {
                // p_position comes from the row's Tag, which is set on every bind, so it indexes
                // the list as it was last bound.
                var info = adapter.Calls[p_position];
                _interface.OnItemClick(info.ReservationUID);
            }
        }

        private void initRecyclerView(Context p_context)
        {
            recyclerView.SetLayoutManager(new LinearLayoutManager(p_context, LinearLayoutManager.Vertical, false));

            // Starts with an empty list, so ItemCount is 0 until SetCalls supplies data.
            adapter = new CallsStatusAdapter(p_context, new List<Call>(), onItemClick);
            recyclerView.SetAdapter(adapter);

        }

        public class CallsStatusAdapter : RecyclerView.Adapter
        {

            public List<Call> Calls;

            private Action<int> ItemClick;
            private string now;
            private string serviceName;
            private string dateFormat;

            public CallsStatusAdapter(Context p_context, List<Call> p_items, Action<int> p_itemClick)
            {
                Calls = p_items;
                ItemClick = p_itemClick;
                // The localized strings are read once here, so binding does not reach the
                // resources for every row.
                now = p_context.Resources.GetString(Resource.String.now);
                serviceName = p_context.Resources.GetString(Resource.String.service_name);
                dateFormat = p_context.Resources.GetString(Resource.String.date_format);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup p_parent, int p_view_type)
            {
                var context = p_parent.Context;
                var row_view = LayoutInflater.From(context).Inflate(Resource.Layout.row_call_status, p_parent, false);
                MyView view = new MyView(row_view);
                view.EventAttached = false;
                return view;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                MyView view = holder as MyView;
                var info = Calls[position];

                // A null Date shows the now text. Otherwise dateFormat is used as a composite
                // format string whose {0} receives the date value.
                view.Date.Text = info.Date == null ? now : String.Format(dateFormat, info.Date.Value);
                view.Service.Text = String.Format(serviceName, info.Service);

                // Visibility is set in both branches because a recycled row keeps whatever state
                // its previous call left behind.
                if (info.From.Length == 0)
                {
                    view.From.Visibility = ViewStates.Gone;
                }
                else
                {
                    view.From.Visibility = ViewStates.Visible;
                    view.From.Text = info.From;
                }

                view.CurrentStatus.Text = info.Status;
                // The Tag is refreshed on every bind, so the single click handler reports the
                // row's current position rather than the one it had when the handler was attached.
                view.MainView.Tag = position;
                // EventAttached keeps recycled holders from stacking handlers. Each holder gets
                // one handler, which reads the position from the Tag instead of the captured
                // variable.
                if (!view.EventAttached)
                {
                    view.MainView.Click += (object sender, EventArgs e) =>
                    {
                        position = (int)(sender as View).Tag;
                        ItemClick.Invoke(position);
                    };
                    view.EventAttached = true;
                }
            }

            public override int ItemCount
            {
                get
                {
                    // SetCalls can set Calls to null; the count is then 0.
                    int count = 0;
                    if (Calls != null)
                    {
                        count = Calls.Count;
                    }
                    return count;
                }
            }

            /// <summary>
            /// Caches a row's child views, which are looked up once per inflated row.
            /// </summary>
            private class MyView : RecyclerView.ViewHolder
            {
                public View MainView { get; private set; }
                public TextView Date { get; private set; }

                public TextView Service { get; private set; }
                public TextView From { get; private set; }
                public TextView CurrentStatus { get; private set; }

                public bool EventAttached;

                public MyView(View view) : base(view)
                {
                    MainView = view;
                    Date = view.FindViewById<TextView>(Resource.Id.lbl_date);
                    Service = view.FindViewById<TextView>(Resource.Id.lbl_service);
                    From = view.FindViewById<TextView>(Resource.Id.lbl_from);
                    CurrentStatus = view.FindViewById<TextView>(Resource.Id.lbl_current_status);
                    EventAttached = false;
                }
            }
        }
    }
}
