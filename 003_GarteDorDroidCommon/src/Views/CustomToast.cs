/*
 * A toast built from an inflated icon-and-text layout and shown for the long duration. The
 * constructors set the message and type, which chooses a fail icon, a success icon or a drawable
 * id given by the caller. setupView then builds the content and positions it: centred when no view
 * is given, otherwise just below the given view's left edge.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace GarteDor.Droid.Common.Views
{
	public class CustomToast : Toast
	{
		public enum EnumToastMessageType
		{
			Fail, Success, Custom
		}
		public CustomToast.EnumToastMessageType Type { get; set; }
		public string Message { get; set; }
		public int CustomResId { get; set; }

		/// <summary>
		/// This constructor skips setupView, so no custom layout is set.
		/// </summary>
		public CustomToast(Context p_context) : base(p_context)
		{
		}

		public CustomToast(Activity p_activity, string p_message, bool p_success, View p_view) : base(p_activity)
		{
			Message = p_message;
			Type = p_success ? EnumToastMessageType.Success : EnumToastMessageType.Fail;
			CustomResId = 0;
			setupView(p_activity, p_view);
		}

		public CustomToast(Activity p_activity, string p_message, int p_icon_res_id, View p_view) : base(p_activity)
		{
			Message = p_message;
			Type = CustomToast.EnumToastMessageType.Custom;
			CustomResId = p_icon_res_id;
			setupView(p_activity, p_view);
		}

		void setupView(Activity p_activity, View p_relative_view)
		{
			View l_toastView = p_activity.LayoutInflater.Inflate(Resource.Layout.view_custom_toast, null);
			ImageView l_imgView = l_toastView.FindViewById<ImageView>(Resource.Id.img);
			TextView l_textView = l_toastView.FindViewById<TextView>(Resource.Id.txt);

			switch (Type)
			{
				case CustomToast.EnumToastMessageType.Fail:
					l_imgView.SetImageResource(Resource.Drawable.fail);
					break;
				case CustomToast.EnumToastMessageType.Success:
					l_imgView.SetImageResource(Resource.Drawable.success);
					break;
				default:
					l_imgView.SetImageResource(CustomResId);
					break;
			}

			l_textView.Text = Message;
			if (p_relative_view == null)
				SetGravity(GravityFlags.Center, 0, 0);
			else
			{
				Rect l_rect = new Rect();
				p_activity.Window.DecorView.GetWindowVisibleDisplayFrame(l_rect);

				int[] l_location = new int[2];
				p_relative_view.GetLocationOnScreen(l_location);

				// Screen coordinates become offsets within the visible window frame, and adding
				// the view's height puts the toast's top at the view's bottom. Example: a view at
				// screen y 300 that is 200 pixels high, with a frame top of 60, gives a y offset
				// of 440.
				int l_X = l_location[0] - l_rect.Left;
				int l_Y = (l_location[1] - l_rect.Top) + p_relative_view.Height;

				SetGravity(GravityFlags.Left | GravityFlags.Top, l_X, l_Y);
			}

			Duration = ToastLength.Long;
			this.View = l_toastView;
		}
	}
}
