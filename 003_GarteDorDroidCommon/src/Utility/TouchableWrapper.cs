using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarteDor.Droid.Common.Utility.TouchableWrapper
{
	/// <summary>
	/// Frame put around the map. The screen hosting it implements IUpdateMapAfterUserInteraction and
	/// is told when the user has moved the map by hand: on the touch's Up after a Move. A touch
	/// without a Move (a tap) tells nothing.
	/// </summary>
	public class TouchableWrapper : FrameLayout
	{
		bool moved;

		public TouchableWrapper(Context p_context) : base(p_context) { }

		public TouchableWrapper(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs) { }

		public override bool DispatchTouchEvent(MotionEvent e)
		{
			switch (e.Action)
			{
				case MotionEventActions.Down:
					moved = false;
					break;
				case MotionEventActions.Move:
					moved = true;
					break;
				case MotionEventActions.Up:
					if (moved)
						((IUpdateMapAfterUserInteraction)Context).OnUpdateMapAfterUserInteraction();
					break;
			}
			return base.DispatchTouchEvent(e);
		}

		public interface IUpdateMapAfterUserInteraction
		{
			void OnUpdateMapAfterUserInteraction();
		}
	}
}
