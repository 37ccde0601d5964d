/*
 * Shows two lists: 15 days starting today, and the times of a day in 15-minute steps. Picking an
 * item in one list marks it selected and clears the previous mark. If the other list has nothing
 * selected yet, its first item is selected too, so both a date and a time are set after the first
 * pick. Each pick rewrites a label with the combined value. The positions of the current marks are
 * kept in two fields that start at -1, meaning none.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using GarteDor.Droid.Common.Adapters;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class DateTimeDialog : BaseDialog
    {
        private DateAdapter adapter_date;

        private TimeAdapter adapter_time;

        /// <summary>
        /// Null until the first pick; updateDateTime reads .Value only after a pick has set it.
        /// </summary>
        private DateTime? SelectedDate = null;

        private TimeSpan SelectedTime = TimeSpan.Zero;

        private int selectedDatePosition = -1;

        private int selectedTimePosition = -1;

        public DateTimeDialog(Context p_context) : base(p_context, Resource.Layout.dialog_date_time)
        {
        }

        public DateTimeDialog(Context p_context, int p_theme) : base(p_context, p_theme, Resource.Layout.dialog_date_time)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.RequestWindowFeature((int)Android.Views.WindowFeatures.LeftIcon);
            this.SetFeatureDrawableResource((int)Android.Views.WindowFeatures.LeftIcon, Resource.Drawable.calendar);
            this.SetTitle("~ici quelque chose~");

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            var listDate = this.FindViewById<ListView>(Resource.Id.list_date);
            var listTime = this.FindViewById<ListView>(Resource.Id.list_time);

            // Here 15 is a count of days, while the 15 passed to generateTimes is in minutes and
            // gives 96 time slots.
            adapter_date = new DateAdapter(this.Context, generateDates(DateTime.Today, 15));
            adapter_time = new TimeAdapter(this.Context, generateTimes(15));

            listDate.Adapter = adapter_date;
            listTime.Adapter = adapter_time;

            listDate.ItemClick += onDateItemClick;
            listTime.ItemClick += onTimeItemClick;

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                this.Dismiss();
            };

            FindViewById(Resource.Id.btn_save).Click += delegate
            {
                this.Dismiss();
            };
        }

        private void onDateItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Tapping the row that is already selected does nothing.
            if (e.Position != selectedDatePosition)
            {
                var date = adapter_date.GetItem(e.Position);
                date.IsSelected = true;

                // The new mark is set before the old one is cleared, and both lists are redrawn
                // through NotifyDataSetChanged below.
                if (selectedDatePosition != -1)
                    adapter_date.GetItem(selectedDatePosition).IsSelected = false;

                selectedDatePosition = e.Position;

                // On a first date pick with no time chosen, the first slot, 00:00, is selected as
                // well, so the label has both parts.
                if (selectedTimePosition == -1)
                {
                    // Automatic select first time
                    var time = adapter_time.GetItem(0);
                    time.IsSelected = true;
                    selectedTimePosition = 0;

                    adapter_time.NotifyDataSetChanged();

                    this.SelectedTime = time.Time;
                }

                adapter_date.NotifyDataSetChanged();

                this.SelectedDate = date.Date;

                updateDateTime();
            }
        }

        private void onTimeItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (e.Position != selectedTimePosition)
            {
                var time = adapter_time.GetItem(e.Position);
                time.IsSelected = true;

                if (selectedTimePosition != -1)
                    adapter_time.GetItem(selectedTimePosition).IsSelected = false;

                selectedTimePosition = e.Position;

                // Mirrors the date handler: a first time pick with no date chosen selects the
                // first date, which is today.
                if (selectedDatePosition == -1)
                {
                    // Automatic select first date
                    var date = adapter_date.GetItem(0);
                    date.IsSelected = true;
                    selectedDatePosition = 0;

                    adapter_date.NotifyDataSetChanged();

                    this.SelectedDate = date.Date;
                }

                adapter_time.NotifyDataSetChanged();

                this.SelectedTime = time.Time;
                updateDateTime();
            }
        }

        /// <summary>
        /// Returns p_days consecutive days starting at the start date's midnight; 15 from today
        /// covers today and the next 14 days.
        /// </summary>
        private static DateItem[] generateDates(DateTime p_start_date, int p_days)
        {
            if (p_days == 0)
                return new DateItem[0];

            var dates = new DateItem[p_days];
            var currentDate = p_start_date.Date;
            for (int i = 0; i < p_days; i++)
            {
                dates[i] = new DateItem(currentDate);
                currentDate = currentDate.AddDays(1);
            }


            return dates;
        }

        /// <summary>
        /// The item count is the minutes in a day divided by the interval, rounded down. With 15
        /// that is 1440 / 15 = 96 items, from 00:00 to 23:45; an interval that does not divide
        /// 1440, such as 7, gives 205 items ending at 23:48, and 0 throws DivideByZeroException.
        /// </summary>
        private static TimeItem[] generateTimes(int p_interval_minutes)
        {
            TimeSpan TIME_INTERVAL = new TimeSpan(0, p_interval_minutes, 0);
            int itemCount = (24 * 60) / p_interval_minutes;
            var times = new TimeItem[itemCount];
            var currentTime = TimeSpan.Zero;

            for (int i = 0; i < itemCount; i++)
            {
                times[i] = new TimeItem(currentTime);
                currentTime = currentTime.Add(TIME_INTERVAL);
            }

            return times;
        }

        private void updateDateTime()
        {
            // The date uses the current culture's day and month names, and the hours and minutes
            // are padded to two digits, so a 9:05 slot shows as 09:05.
            this.FindViewById<TextView>(Resource.Id.lbl_date_time).Text = String.Format("{0:ddd dd MMM yyyy} {1:00}:{2:00}", this.SelectedDate.Value, this.SelectedTime.Hours, this.SelectedTime.Minutes);
        }
    }
}
