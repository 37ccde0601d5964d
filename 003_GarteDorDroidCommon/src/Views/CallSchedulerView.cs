/*
 * Lets the user place the current call now or schedule it, picking date and time through platform
 * dialogs. IsNow and SelectedDate hold the choice. UpdateUI loads them from the call's
 * ScheduleDate. Every switch or pick writes ScheduleDate back, with null meaning now, and persists
 * the call. A picked moment earlier than the present is moved up to the present, and an alert
 * appears only when a picked time is too early.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using System;
using System.Text;

namespace GarteDor.Droid.Common.Views
{
	public class CallSchedulerView : LinearLayout
	{
		public DateTime SelectedDate { get; set; }
		public bool IsNow { get; set; }

		View view;
		TextView lbl_time;
		TextView lbl_date;

		public CallSchedulerView(Context p_context) : base(p_context)
		{
			init(p_context, null);
		}

		public CallSchedulerView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context, p_attrs);
		}

		void init(Context p_context, IAttributeSet p_attrs)
		{
			//create params
			IsNow = true;
			LayoutInflater l_viewInflater = (LayoutInflater)p_context.GetSystemService(Context.LayoutInflaterService);
			view = l_viewInflater.Inflate(Resource.Layout.view_call_scheduler, this, true);

			LinearLayout pnl_now = view.FindViewById<LinearLayout>(Resource.Id.pnl_now);
			TextView lbl_schedule = view.FindViewById<TextView>(Resource.Id.lbl_schedule);

			LinearLayout pnl_dateTime = view.FindViewById<LinearLayout>(Resource.Id.pnl_date_time);
			lbl_date = view.FindViewById<TextView>(Resource.Id.lbl_date);
			lbl_time = view.FindViewById<TextView>(Resource.Id.lbl_time);
			TextView lbl_now = view.FindViewById<TextView>(Resource.Id.lbl_now);
			// UpdateUI needs lbl_date and lbl_time already found, because updateDateTime writes to
			// them.
			UpdateUI();

			lbl_schedule.Click += onScheduleClick;
			lbl_now.Click += onNowClick;


			lbl_date.Click += (sender, e) =>
			{
				DateTime l_currentDateTime;
				if (IsNow)
					l_currentDateTime = DateTime.Now;
				else l_currentDateTime = SelectedDate;
				DatePickerDialog l_datePickerDialog = new DatePickerDialog(
					Context,
					Resource.Style.Dialog_GarteDor_NoTitle,
					onDatePickerCallback,
					l_currentDateTime.Year, l_currentDateTime.Month - 1, l_currentDateTime.Day
				);
				l_datePickerDialog.SetIcon(Resource.Drawable.calendar);
				DatePicker l_picker = l_datePickerDialog.DatePicker;
				// Java Date time is in milliseconds, so the minimum is one second before now,
				// which keeps today selectable.
				l_picker.MinDate = new Java.Util.Date().Time - 1000;

				DateTime l_maxDate = DateTime.Today.AddDays(15);
				// The maximum is midnight of today plus 15 days. The Java Date constructor takes
				// years since 1900 and a 0-based month, so year Y and month M become Y - 1900 and
				// M - 1.
				l_picker.MaxDate = new Java.Util.Date(l_maxDate.Year - 1900, l_maxDate.Month - 1, l_maxDate.Day).Time;
				l_datePickerDialog.Show();
			};
			lbl_time.Click += (sender, e) =>
			{
				DateTime l_currentDateTime;
				if (IsNow)
					l_currentDateTime = DateTime.Now;
				else l_currentDateTime = SelectedDate;
				var l_timePickerDialog = new TimePickerDialog(
					Context,
					Resource.Style.Dialog_GarteDor_NoTitle,
					onTimePickerCallback,
					l_currentDateTime.Hour, l_currentDateTime.Minute,
					true
				);
				l_timePickerDialog.SetTitle("");
				l_timePickerDialog.Show();
			};
		}

		public void UpdateUI()
		{
			CallItem l_call = CurrentCallManager.CurrentCall;

			//2 stuffs on load, update selecteddate/isnow var
			if (l_call.ScheduleDate.HasValue)
			{
				SelectedDate = l_call.ScheduleDate.Value;
				IsNow = false;
			}
			else IsNow = true;

			updateDateTime();
			updateNowOrScheduleUI();
		}

		void onNowClick(object sender, EventArgs e)
		{
			IsNow = true;
			updateNowOrScheduleUI();
			persistCall();
		}

		/// <summary>
		/// Switching to schedule moves a past or never-set SelectedDate up to now. A never-set
		/// DateTime holds its minimum value, which is always earlier than now.
		/// </summary>
		public void onScheduleClick(object sender, EventArgs e)
		{
			IsNow = false;
			updateNowOrScheduleUI();
			if (SelectedDate < DateTime.Now)
			{
				SelectedDate = DateTime.Now;
				updateDateTime();
			}
			persistCall();
		}

		/// <summary>
		/// The picked time replaces the time of day on the current SelectedDate. Example: a
		/// selected 15:30 with 09:00 picked gives 09:00 on the same day. If that moment is already
		/// past, an alert shows it and the value becomes now.
		/// </summary>
		void onTimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
		{
			SelectedDate = SelectedDate.Date;
			SelectedDate = SelectedDate.Add(new TimeSpan(e.HourOfDay, e.Minute, 0));
			if (SelectedDate < DateTime.Now)
			{
				//Inform our consumers that date is not valid

				AlertDialog.Builder l_a_builder = new AlertDialog.Builder(Context, Resource.Style.Dialog_GarteDor_NoTitle);
				l_a_builder.SetMessage(string.Format(Resources.GetString(Resource.String.msg_reservation_outdated), MainModule.GetDateForDisplay(SelectedDate)));
				l_a_builder.SetCancelable(true);
				l_a_builder.SetPositiveButton(Android.Resource.String.Ok, (c, v) =>
				{
					return;
				});
				l_a_builder.Show();
				SelectedDate = DateTime.Now;
			}
			updateDateTime();
			persistCall();
		}

		void onDatePickerCallback(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			// The time of day is kept across the date change. A result earlier than now is reset
			// to now, without any alert.
			TimeSpan l_time = SelectedDate.TimeOfDay;
			SelectedDate = e.Date;
			SelectedDate = SelectedDate.Add(l_time);
			if (SelectedDate < DateTime.Now)
			{
				//Set to now
				SelectedDate = DateTime.Now;
			}
			updateDateTime();
			persistCall();
		}

		void updateDateTime()
		{

			string l_time;
			string l_date;
			// In now mode the labels show prompt text instead of a date.
			if (!IsNow)
			{
				l_time = SelectedDate.ToString("HH:mm");
				l_date = SelectedDate.ToString("dd MMM yyyy");
			}
			else
			{
				l_time = "Tape to select time";
				l_date = "tape to select date";
			}
			lbl_time.Text = l_time;
			lbl_date.Text = l_date;
		}

		/// <summary>
		/// Returns what Persist returns for the current call. The handlers in this view ignore that
		/// value.
		/// </summary>
		public int persistCall()
		{
			CallItem l_call = CurrentCallManager.CurrentCall;
			if (IsNow)
				l_call.ScheduleDate = null;
			else l_call.ScheduleDate = SelectedDate;
			return l_call.Persist();
		}

		void updateNowOrScheduleUI()
		{
			if (IsNow)
			{
				//update for now prompt
				view.FindViewById(Resource.Id.pnl_date_time).Visibility = ViewStates.Gone;
				view.FindViewById(Resource.Id.pnl_now).Visibility = ViewStates.Visible;
			}
			else
			{
				//update for schelude prompt
				view.FindViewById(Resource.Id.pnl_now).Visibility = ViewStates.Gone;
				view.FindViewById(Resource.Id.pnl_date_time).Visibility = ViewStates.Visible;
			}
		}
	}
}
