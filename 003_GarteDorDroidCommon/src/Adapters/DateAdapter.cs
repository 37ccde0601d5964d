using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

namespace GarteDor.Droid.Common.Adapters
{
	/// <summary>
	/// One day of the date list; IsSelected marks the chosen one.
	/// </summary>
	public class DateItem
	{
		public DateTime Date { get; private set; }
		public bool IsSelected { get; set; }

		public DateItem(DateTime p_date)
		{
			Date = p_date;
		}
	}

	/// <summary>
	/// Rows of row_date; the selected day is drawn in the selected-item colour.
	/// </summary>
	public class DateAdapter : ArrayAdapter<DateItem>
	{
		public DateAdapter(Context p_context, DateItem[] p_dates) : base(p_context, Resource.Layout.row_date, p_dates)
		{
		}

		public override View GetView(int p_position, View p_convert_view, ViewGroup p_parent)
		{
			View l_view = p_convert_view ?? LayoutInflater.From(Context).Inflate(Resource.Layout.row_date, p_parent, false);
			DateItem l_item = GetItem(p_position);
			TextView l_txt = l_view.FindViewById<TextView>(Resource.Id.txt);
			l_txt.Text = string.Format("{0:ddd dd MMM}", l_item.Date);
			l_txt.SetTextColor(new Color(ContextCompat.GetColor(Context, l_item.IsSelected ? Resource.Color.listSelectedItemTextColor : Resource.Color.listTextColor)));
			return l_view;
		}
	}
}
