/*
 * A compound view that wraps an address autocomplete field in a floating-label layout able to show
 * an error. Picking a suggestion stores the formatted address and coordinates and clears the
 * error. Every text change compares the text with the stored address and wipes it when they
 * differ. Losing focus or calling SetAddress reruns a case-insensitive check that sets the status
 * icon. Validate then reports IsValidAddress and, when it is false, shows a message under the
 * field.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarteDor.Core.Common.Data;
using GarteDor.Droid.Common.Adapters;
using System;
using Java.Util;

namespace GarteDor.Droid.Common.Views
{
	/// <summary>
	/// Address picker with labelfloat and error handling
	/// </summary>
	public class AddressPickerV2 : RelativeLayout
	{
		View view;
		TextInputLayout til;
		AutoCompleteTextView autocomplete;
		ImageView img;
		EnumAddressPickerType _enumType;

		public bool IsValidAddress { get; set; }
		public string ReadableAddress { get; set; }
		public LatLng Position { get; set; }
		public EnumAddressPickerType EnumType
		{
			get
			{
				return _enumType;
			}
			set
			{
				_enumType = value;
			}
		}

		/// <summary>
		/// The base setter does not pass the state down to child views, so the label layout and the
		/// text field are enabled or disabled explicitly.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
				til.Enabled = value;
				autocomplete.Enabled = value;
			}
		}

		public AddressPickerV2(Context p_context) : base(p_context)
		{
			init(p_context, null);
		}

		public AddressPickerV2(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context, p_attrs);
		}

		void init(Context p_context, IAttributeSet p_attrs)
		{
			// Hint, completion hint and threshold come from the AddressPicker styleable. Without
			// attributes they default to empty strings and a threshold of three. Here the hint
			// goes to the label layout rather than the field.
			string l_hint; string l_completionHintStr; int l_completionThreshold; if (p_attrs != null)
			{
				Android.Content.Res.TypedArray l_ta = p_context.Theme.ObtainStyledAttributes(p_attrs, Resource.Styleable.AddressPicker, 0, 0); try
				{
					l_hint = l_ta.GetString(Resource.Styleable.AddressPicker_hint);
					l_completionHintStr = l_ta.GetString(Resource.Styleable.AddressPicker_completionHint);
					l_completionThreshold = l_ta.GetInt(Resource.Styleable.AddressPicker_completionThreshold, 3);
				}
				finally
				{ l_ta.Recycle(); }
			}
			else
			{ l_hint = ""; l_completionHintStr = ""; l_completionThreshold = 3; }

			var l_viewInflater = (LayoutInflater)p_context.GetSystemService(Context.LayoutInflaterService);
			view = l_viewInflater.Inflate(Resource.Layout.view_address_picker_v2, this, true);
			view.SetPadding(0, 0, 0, 0);
			til = view.FindViewById<TextInputLayout>(Resource.Id.til_autocomplete);
			til.Hint = l_hint;
			autocomplete = view.FindViewById<AutoCompleteTextView>(Resource.Id.autocomplete);
			autocomplete.SetCompletionHint(l_completionHintStr);
			autocomplete.Threshold = l_completionThreshold;
			autocomplete.Text = IsValidAddress ? ReadableAddress : "";
			autocomplete.FocusChange += onAutoCompleteFocusChange;
			img = view.FindViewById<ImageView>(Resource.Id.img);
			autocomplete.Adapter = new AddressAutoCompleteAdapter(view.Context);
			autocomplete.ItemClick += (sender, e) =>
			{
				//when address selected, update flag
				Android.Locations.Address l_selectedAddress = ((AddressAutoCompleteAdapter)autocomplete.Adapter).GetItem(e.Position);
				ReadableAddress = MainModule.CreateFormattedAddressFromAddress(l_selectedAddress);
				Position = new LatLng(l_selectedAddress.Latitude, l_selectedAddress.Longitude);
				IsValidAddress = true;
				// Turning the error off after a valid pick removes an earlier Validate message
				// without another Validate call.
				til.ErrorEnabled = false;
				autocomplete.ClearFocus();
				InputMethodManager l_inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
				l_inputMethodManager.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
			};
			//Text change listener to reset flag on empty
			autocomplete.AfterTextChanged += (sender, e) =>
			{
				ViewStates l_viewState;
				if (autocomplete.Text.Length != 0)
				{
					l_viewState = ViewStates.Visible;
					// This check is exact and case-sensitive, unlike setupTextArea. Example: with
					// "Main St 1" stored, typing one more character wipes the stored address and
					// sets Position to (-1, -1), so editing back to the same text no longer
					// matches.
					if (!autocomplete.Text.Equals(ReadableAddress))
					{
						//Not the same as current one, reset
						IsValidAddress = false;
						Position = new LatLng(-1, -1);
						ReadableAddress = "";
						img.SetBackgroundResource(Resource.Drawable.address_not_checked);
					}
					else img.SetBackgroundResource(Resource.Drawable.address_checked);
				}
				else
				{
					// A cleared field holds no address, as setupTextArea also decides.
					l_viewState = ViewStates.Gone;
					IsValidAddress = false;
				}
				img.Visibility = l_viewState;
			};
		}

		void onAutoCompleteFocusChange(object sender, FocusChangeEventArgs e)
		{
			if (!e.HasFocus)
			{
				//If empty or removed address, hide right image
				setupTextArea();
			}
		}

		/// <summary>
		/// The text is assigned first, which runs the text-change handler against the old stored
		/// address. The stored fields are overwritten afterwards, so the end state depends only on
		/// the arguments. An empty or null address gives IsValidAddress false and position (-1,
		/// -1).
		/// </summary>
		public void SetAddress(string p_address, LatLng p_location)
		{
			autocomplete.Text = p_address;
			if (string.IsNullOrEmpty(p_address))
			{
				IsValidAddress = false;
				ReadableAddress = "";
				Position = new LatLng(-1, -1);
			}
			else
			{
				IsValidAddress = true;
				ReadableAddress = p_address;
				Position = p_location;
			}
			autocomplete.DismissDropDown();
			autocomplete.ClearFocus();
			setupTextArea();
		}

		public void SetFocus()
		{
			autocomplete.RequestFocus();
			autocomplete.SetSelection(0, autocomplete.Text.Length);
		}

		/// <summary>
		/// Unlike the text-change handler, this check ignores case, so "main st 1" is accepted
		/// against a stored "Main St 1".
		/// </summary>
		void setupTextArea()
		{
			ViewStates l_viewState;
			if (autocomplete.Text.Length == 0)
			{
				l_viewState = ViewStates.Gone;
				IsValidAddress = false;
			}
			else
			{
				if (ReadableAddress.Equals(autocomplete.Text, StringComparison.CurrentCultureIgnoreCase))
				{
					//Valid address
					img.SetBackgroundResource(Resource.Drawable.address_checked);
					l_viewState = ViewStates.Visible;
					IsValidAddress = true;
				}
				else
				{
					img.SetBackgroundResource(Resource.Drawable.address_not_checked);
					l_viewState = ViewStates.Visible;
					IsValidAddress = false;
				}
			}
			img.Visibility = l_viewState;
		}

		/// <summary>
		/// Returns the current flag without rechecking the text. On failure it enables the error
		/// and shows the empty-address message for a blank field, otherwise the unknown-address
		/// message.
		/// </summary>
		public bool Validate()
		{
			if (IsValidAddress)
			{ return true; }
			else
			{
				til.ErrorEnabled = true;
				string l_err;
				if (string.IsNullOrEmpty(autocomplete.Text))
					l_err = this.Resources.GetString(Resource.String.msg_empty_address);
				else
					l_err = this.Resources.GetString(Resource.String.msg_unknown_address);
				til.Error = l_err;
				return false;
			}
		}
	}
}
