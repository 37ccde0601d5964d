using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

namespace GarteDor.Droid.Common.Adapters
{
	/// <summary>
	/// One time slot of the time list, counted from midnight; IsSelected marks the chosen one.
	/// </summary>
	public class TimeItem
	{
		public TimeSpan Time { get; private set; }
		public bool IsSelected { get; set; }

		public TimeItem(TimeSpan p_time)
		{
			Time = p_time;
		}
	}

	/// <summary>
	/// Rows of row_time showing "HH:mm"; the selected slot is drawn in the selected-item colour.
	/// </summary>
	public class TimeAdapter : ArrayAdapter<TimeItem>
	{
		public TimeAdapter(Context p_context, TimeItem[] p_times) : base(p_context, Resource.Layout.row_time, p_times)
		{
		}

		public override View GetView(int p_position, View p_convert_view, ViewGroup p_parent)
		{
			View l_view = p_convert_view ?? LayoutInflater.From(Context).Inflate(Resource.Layout.row_time, p_parent, false);
			TimeItem l_item = GetItem(p_position);
			TextView l_txt = l_view.FindViewById<TextView>(Resource.Id.txt);
			l_txt.Text = string.Format("{0:00}:{1:00}", l_item.Time.Hours, l_item.Time.Minutes);
			l_txt.SetTextColor(new Color(ContextCompat.GetColor(Context, l_item.IsSelected ? Resource.Color.listSelectedItemTextColor : Resource.Color.listTextColor)));
			return l_view;
		}
	}
}
