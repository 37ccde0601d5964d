using Android.Content;
using Android.Util;
using Android.Widget;

namespace GarteDor.Droid.Common.Utility.TouchableWrapper
{
	/// <summary>
	/// Frame put around the map. The screen hosting it implements IUpdateMapAfterUserInterection and
	/// is told when the user has moved the map by hand.
	/// </summary>
	public class TouchableWrapper : FrameLayout
	{
		public TouchableWrapper(Context p_context) : base(p_context) { }

		public TouchableWrapper(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs) { }

		public interface IUpdateMapAfterUserInterection
		{
			void OnUpdateMapAfterUserInterection();
		}
	}
}
