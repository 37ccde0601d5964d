/*
 * Renders a map marker as a custom layout with a balloon of optional header, pickup, drop, note
 * and minutes-away labels, each shown only when its value is set. Construction inflates the
 * layout, caches the child views and wires every click handler, so the property setters work only
 * after that. Tapping the balloon toggles its look between normal and opaque, and the close and
 * marker images fade it out or in. Taps on the address and note labels go to the listener given
 * through SetAddressListener.
 */
using System;

using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;

namespace GarteDor.Droid.Common.Views.Maps
{
	public class CustomMarker : RelativeLayout
	{
		TextView txtSource, txtDestination, txtNote, txtHeader, txtFooter;
		/// <summary>
		/// Start empty so the getters return "" rather than null before any value is set.
		/// </summary>
		string sourceAddress = "", destinationAddress = "", note = "";
		IActionListener listener;
		View view;
		View pnlBalloon;
		/// <summary>
		/// Starts false, matching the normal balloon from the layout; only the balloon click
		/// handler flips it.
		/// </summary>
		bool isBalloonOpaque;

		public string Source
		{
			get { return sourceAddress; }
			set
			{
				sourceAddress = value;
				// Null or empty hides the label without clearing its old text; a later non-empty
				// value overwrites it and shows it again.
				if (!string.IsNullOrEmpty(sourceAddress))
				{
					txtSource.Text = sourceAddress;
					txtSource.Visibility = ViewStates.Visible;
				}
				else
					txtSource.Visibility = ViewStates.Gone;
			}
		}
		public string Destination
		{
			get { return destinationAddress; }
			set
			{
				destinationAddress = value;
				if (!string.IsNullOrEmpty(destinationAddress))
				{
					txtDestination.Text = destinationAddress;
					txtDestination.Visibility = ViewStates.Visible;
				}
				else
					txtDestination.Visibility = ViewStates.Gone;
			}
		}
		public string Note
		{
			get { return note; }
			set
			{
				note = value;
				if (!string.IsNullOrEmpty(note))
				{
					txtNote.Text = note;
					txtNote.Visibility = ViewStates.Visible;
				}
				else
					txtNote.Visibility = ViewStates.Gone;
			}
		}
		public LatLng SourceLocation { get; set; }
		public LatLng DestinationLocation { get; set; }

		public string Header
		{
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					txtHeader.Text = value;
					txtHeader.Visibility = ViewStates.Visible;
				}
				else
					txtHeader.Visibility = ViewStates.Gone;
			}
		}

		public int MinutesAway
		{
			set
			{
				// Zero counts as a value: 5 fills the format resource with 5, while -1 hides the
				// footer.
				if (value >= 0)
				{
					txtFooter.Text = string.Format(Resources.GetString(Resource.String.service_footer_balloon), value);
					txtFooter.Visibility = ViewStates.Visible;
				}
				else
					txtFooter.Visibility = ViewStates.Gone;
			}
		}

		public EnumServiceNeedDestination NeedDestination { get; set; }

		public CustomMarker(Context p_context) : base(p_context)
		{
			init(p_context, null);
		}

		public CustomMarker(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context, p_attrs);
		}

		void init(Context p_context, IAttributeSet p_attrs)
		{
			LayoutInflater layoutInflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			// With attachToRoot true the inflated layout becomes this view's child and the
			// returned view is this control, so the lookups below search the whole marker.
			view = layoutInflater.Inflate(Resource.Layout.view_marker, this, true);
			txtSource = view.FindViewById<TextView>(Resource.Id.src);
			txtDestination = view.FindViewById<TextView>(Resource.Id.dst);
			txtNote = view.FindViewById<TextView>(Resource.Id.lbl_note);
			txtHeader = view.FindViewById<TextView>(Resource.Id.header);
			txtFooter = view.FindViewById<TextView>(Resource.Id.footer);
			pnlBalloon = view.FindViewById(Resource.Id.balloon);
			SourceLocation = DestinationLocation = null;

			// If the balloon is opaque it goes back to the normal shape with blueBerry text,
			// otherwise it becomes opaque with milkWhite text; the flag flips only after all five
			// labels are recoloured.
			pnlBalloon.Click += (sender, e) =>
			{
				Color textColor;
				if (isBalloonOpaque)
				{
					pnlBalloon.SetBackgroundResource(Resource.Drawable.shape_balloon);
					textColor = new Color(ContextCompat.GetColor(p_context, Resource.Color.blueBerry));
				}
				else
				{
					pnlBalloon.SetBackgroundResource(Resource.Drawable.shape_balloon_opaque);
					textColor = new Color(ContextCompat.GetColor(p_context, Resource.Color.milkWhite));
				}
				txtHeader.SetTextColor(textColor);
				txtSource.SetTextColor(textColor);
				txtNote.SetTextColor(textColor);
				txtDestination.SetTextColor(textColor);
				txtFooter.SetTextColor(textColor);
				isBalloonOpaque = !isBalloonOpaque;
			};

			// Close fades the balloon out without fading anything in.
			view.FindViewById(Resource.Id.imgClose).Click += (sender, e) =>
			{
				AnimationUtility.CrossfadeViews(pnlBalloon, null, Consts.ShortAnimationDuration);
			};

			// The marker image toggles the balloon by its current visibility: visible fades out,
			// anything else fades in.
			view.FindViewById(Resource.Id.imgView).Click += (sender, e) =>
			{
				if (pnlBalloon.Visibility == ViewStates.Visible)
					AnimationUtility.CrossfadeViews(pnlBalloon, null, Consts.ShortAnimationDuration);
				else
					AnimationUtility.CrossfadeViews(null, pnlBalloon, Consts.ShortAnimationDuration);
			};

			// Until a listener is set, address and note taps do nothing; the false tells the
			// listener not to show an estimation.
			txtSource.Click += (sender, e) =>
			{
				if (listener != null)
					listener.OnAddressClick(EnumAddressType.Pickup,false);
			};

			txtDestination.Click += (sender, e) =>
			{
				if (listener != null)
					listener.OnAddressClick(EnumAddressType.Drop, false);
			};

			txtNote.Click += (sender, e) =>
			{
				if (listener != null)
					listener.OnNoteClick(Note);
			};
		}

		/// <summary>
		/// Replaces any earlier listener; passing null turns the taps off again.
		/// </summary>
		public void SetAddressListener(IActionListener p_listener)
		{
			listener = p_listener;
		}

		public interface IActionListener
		{
			void OnAddressClick(EnumAddressType p_address_type,bool p_show_estimation);
			void OnNoteClick(string p_note);
		}
	}
}
