using Android.App;
using Android.Content;
using Android.Views;

namespace GarteDor.Droid.Common.Utility
{
	/// <summary>
	/// View and screen transitions. The views are put in their final state at once; the duration
	/// arguments are accepted and not used.
	/// </summary>
	public static class AnimationUtility
	{
		/// <summary>
		/// Hides p_from (Gone) and shows p_to; either may be null.
		/// </summary>
		public static void CrossfadeViews(View p_from, View p_to, int p_duration)
		{
			if (p_from != null)
				p_from.Visibility = ViewStates.Gone;
			if (p_to != null)
				p_to.Visibility = ViewStates.Visible;
		}

		public static void CrossfadeViews(View[] p_from, View[] p_to, int p_duration)
		{
			foreach (View l_view in p_from)
				CrossfadeViews(l_view, null, p_duration);
			foreach (View l_view in p_to)
				CrossfadeViews(null, l_view, p_duration);
		}

		/// <summary>
		/// Brings the view to p_target (Visible, Invisible or Gone).
		/// </summary>
		public static void FadeInView(View p_view, ViewStates p_target)
		{
			p_view.Visibility = p_target;
		}

		/// <summary>
		/// The new screen slides in from the left while the current one leaves to the right.
		/// </summary>
		public static void StartActivityFromLeftToRight(Activity p_activity, Intent p_intent)
		{
			p_activity.StartActivity(p_intent);
			p_activity.OverridePendingTransition(Resource.Animation.in_from_left, Resource.Animation.out_to_right);
		}

		/// <summary>
		/// The project has no slide-up animation resource, so the screen opens with the system
		/// transition.
		/// </summary>
		public static void StartActivityFromBottomToTop(Activity p_activity, Intent p_intent)
		{
			p_activity.StartActivity(p_intent);
		}
	}
}
