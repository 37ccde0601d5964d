/*
 * Draws a divider drawable below each visible RecyclerView child after the rows are drawn,
 * spanning the list's width inside its horizontal padding. The drawable is loaded once in the
 * constructor and reused for every row.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;

namespace GarteDor.Droid.Common
{
	public class DividerItemDecoration : RecyclerView.ItemDecoration
	{
		Drawable mDivider;

		public DividerItemDecoration(Android.Content.Context context)
		{
			mDivider = ContextCompat.GetDrawable(context, Resource.Drawable.line_divider);
		}

		public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
		{
			int left = parent.PaddingLeft;
			int right = parent.Width - parent.PaddingRight;

			int childCount = parent.ChildCount;
			for (int i = 0; i < childCount; i++)
			{
				var child = parent.GetChildAt(i);
				var childParams = (RecyclerView.LayoutParams)child.LayoutParameters;
				// The divider starts just below the child's bottom margin and is exactly as tall
				// as the drawable's intrinsic height.
				int top = child.Bottom + childParams.BottomMargin;
				int bottom = top + mDivider.IntrinsicHeight;
				mDivider.SetBounds(left, top, right, bottom);
				mDivider.Draw(c);
			}
		}
	}
}
