/*
 * Binds a list of Call records to RecyclerView rows inflated from row_call_status, filling the
 * date, service, sender and status labels. Localized text and format strings are read once in the
 * constructor and reused on every bind. Each row view stores its current position in Tag, and one
 * click handler per holder reads that tag to pass the tapped position to the supplied callback.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;

using GarteDor.Core.Model;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Android.Content;

namespace GarteDor.Droid.Common.UI {
    public class CallsStatusAdapterV2 : RecyclerView.Adapter {
        public List<Call> Calls;
        private Action<int> ItemClick;
        string now;
        string serviceName;
        string statusName;
        string dateFormat;

        private class MyView : RecyclerView.ViewHolder {
            /// <summary>
            /// Set once the click handler is wired, so a recycled holder that is bound again does
            /// not gain a second handler.
            /// </summary>
            public bool EventAttached;
            public View MainView { get; private set; }
            public TextView Date { get; private set; }
            public TextView Service { get; private set; }
            public TextView From { get; private set; }
            public TextView CurrentStatus { get; private set; }

            public MyView(View view) : base(view) {
                MainView = view;
                Date = view.FindViewById<TextView>(Resource.Id.lbl_date);
                Service = view.FindViewById<TextView>(Resource.Id.lbl_service);
                From = view.FindViewById<TextView>(Resource.Id.lbl_from);
                CurrentStatus = view.FindViewById<TextView>(Resource.Id.lbl_current_status);
                EventAttached = false;
            }
        }

        public CallsStatusAdapterV2(Context p_context, List<Call> p_items, Action<int> p_itemClick) {
            this.Calls = p_items;
            ItemClick = p_itemClick;

            // The "now" text replaces a missing date; the other three are format patterns applied
            // with String.Format when binding.
            now = p_context.Resources.GetString(Resource.String.now);
            serviceName = p_context.Resources.GetString(Resource.String.service_name);
            statusName = p_context.Resources.GetString(Resource.String.status_name);
            dateFormat = p_context.Resources.GetString(Resource.String.date_format);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup p_parent, int p_view_type) {
            View v = LayoutInflater.From(p_parent.Context).
                            Inflate(Resource.Layout.row_call_status, p_parent, false);
            return new MyView(v);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            MyView myHolder = holder as MyView;
            Call item = Calls[position];
            // A call with no Date value shows the "now" text instead of a formatted date.
            myHolder.Date.Text = !item.Date.HasValue ? now : String.Format(dateFormat, item.Date.Value);
            myHolder.Service.Text = String.Format(serviceName, item.Service);
            // From must not be null here. Visible is restored in the else branch because a
            // recycled row may have been hidden by an earlier bind.
            if (item.From.Length == 0) {
                myHolder.From.Visibility = ViewStates.Gone;
            }
            else {
                myHolder.From.Visibility = ViewStates.Visible;
                myHolder.From.Text = item.From;
            }
            myHolder.CurrentStatus.Text = item.Status;
            // Refreshed on every bind because the handler is attached only once and reads the
            // position from this tag.
            myHolder.MainView.Tag = position;
            if (!myHolder.EventAttached) {
                myHolder.MainView.Click += (sender, e) => {
                    // The captured position is stale after the holder is rebound, so the tag
                    // supplies the row's current position.
                    position = (int)((View)sender).Tag;
                    ItemClick(position);
                };
                myHolder.EventAttached = true;
            }
        }

        public override int ItemCount {
            get {
                // A null list reports zero rows.
                int count = 0;
                if (Calls != null) {
                    count = Calls.Count;
                }
                return count;
            }
        }
    }
}
