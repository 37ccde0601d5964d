/*
 * A compound view where the user types an address into an autocomplete field fed by an address
 * adapter, and which marks whether the text is a confirmed address. Choosing a suggestion stores
 * the formatted address and coordinates, sets IsValidAddress and calls the registered callback.
 * Losing focus compares the text with the stored address and shows a checked or unchecked icon.
 * Setting EnumType or calling SetAddress fills the field from the current call or from given
 * values.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarteDor.Core.Common.Data;
using GarteDor.Droid.Common.Adapters;
using System;
using System.Text;

namespace GarteDor.Droid.Common.Views
{
	public class AddressPicker : RelativeLayout
	{
		Action<AddressPicker> OnAddressSelect = null;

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
				// Assigning the type at once reloads the field from the current call's source or
				// destination, so the current call must be available whenever this is set.
				loadAddressFromDB();
			}
		}
		public string Hint
		{
			set
			{
				autocomplete.Hint = value;
			}
		}

		View view;
		AutoCompleteTextView autocomplete;
		ImageView img;
		EnumAddressPickerType _enumType;

		public AddressPicker(Context p_context) : base(p_context)
		{
			init(p_context, null);
		}

		public AddressPicker(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context, p_attrs);
		}

		/// <summary>
		/// Reads hint, completion hint and threshold from XML attributes when present. Without
		/// attributes it uses empty text and a threshold of three typed characters. The TypedArray
		/// is recycled in finally, even when a read throws.
		/// </summary>
		void init(Context p_context, IAttributeSet p_attrs)
		{
			string l_hint;
			string l_completionHintStr;
			int l_completionThreshold;
			if (p_attrs != null)
			{
				Android.Content.Res.TypedArray l_ta = p_context.Theme.ObtainStyledAttributes(p_attrs, Resource.Styleable.AddressPicker, 0, 0);
				try
				{
					l_hint = l_ta.GetString(Resource.Styleable.AddressPicker_hint);
					l_completionHintStr = l_ta.GetString(Resource.Styleable.AddressPicker_completionHint);
					l_completionThreshold = l_ta.GetInt(Resource.Styleable.AddressPicker_completionThreshold, 3);

				}
				finally
				{
					l_ta.Recycle();
				}
			}
			else
			{
				l_hint = "";
				l_completionHintStr = "";
				l_completionThreshold = 3;
			}

			LayoutInflater l_inflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			view = l_inflater.Inflate(getLayoutId(), this, true);
			view.SetPadding(0, 0, 0, 0);
			autocomplete = view.FindViewById<AutoCompleteTextView>(Resource.Id.autocomplete);
			autocomplete.Hint = l_hint;
			autocomplete.SetCompletionHint(l_completionHintStr);
			autocomplete.Threshold = l_completionThreshold;
			// IsValidAddress still holds its default false during construction, so the field
			// starts empty.
			autocomplete.Text = IsValidAddress ? ReadableAddress : "";
			autocomplete.FocusChange += onAutoCompleteFocusChange;
			img = view.FindViewById<ImageView>(Resource.Id.img);
			autocomplete.Adapter = new AddressAutoCompleteAdapter(view.Context);
		}
		/// <summary>
		/// A subclass may inflate another layout, but it must still contain the autocomplete and
		/// img ids that init looks up.
		/// </summary>
		protected virtual int getLayoutId()
		{
			return Resource.Layout.view_address_picker;
		}

		/// <summary>
		/// Copies the address for the current type from the current call. An empty address counts
		/// as invalid and clears the field. A type value other than Source or Destination leaves
		/// everything unchanged.
		/// </summary>
		void loadAddressFromDB()
		{
			CallItem l_call = CurrentCallManager.CurrentCall;
			switch (EnumType)
			{
				case EnumAddressPickerType.Source:
					IsValidAddress = !string.IsNullOrEmpty(l_call.SrcAddress);
					if (IsValidAddress)
					{
						ReadableAddress = l_call.SrcAddress;
						Position = new LatLng(l_call.SrcLat, l_call.SrcLon);
						autocomplete.Text = ReadableAddress;
						autocomplete.ClearFocus();
					}
					else
						autocomplete.Text = "";
					break;
				case EnumAddressPickerType.Destination:
					IsValidAddress = !string.IsNullOrEmpty(l_call.DstAddress);
					if (IsValidAddress)
					{
						ReadableAddress = l_call.DstAddress;
						Position = new LatLng(l_call.DstLat, l_call.DstLon);
						autocomplete.Text = ReadableAddress;
						autocomplete.ClearFocus();
					}
					else
						autocomplete.Text = "";
					break;
			}
		}

		void onAutoCompleteFocusChange(object sender, FocusChangeEventArgs e)
		{
			// Only focus loss is handled, and the comparison ignores case. Example: a stored "Main
			// St 1" with typed "main st 1" shows the checked icon, while "Main St 2" shows the
			// unchecked icon and marks the address invalid.
			if (!e.HasFocus)
			{
				//If empty or removed address, hide right image
				ViewStates l_viewState;
				if (autocomplete.Text.Length == 0)
				{
					l_viewState = ViewStates.Gone;
					IsValidAddress = false;
				}
				else
				{
					if (string.Equals(ReadableAddress, autocomplete.Text, StringComparison.CurrentCultureIgnoreCase))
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
		}

		public void RegisterOnAddressSelectedEvent(System.Action<AddressPicker> p_action)
		{
			OnAddressSelect = p_action;
			// The handler takes the picked item from the adapter by its position and stores its
			// formatted text and coordinates before invoking the callback. The callback therefore
			// sees the new ReadableAddress, Position and IsValidAddress.
			autocomplete.ItemClick += (sender, e) =>
							{
								//Set flag
								Android.Locations.Address l_selectedAddress = ((AddressAutoCompleteAdapter)autocomplete.Adapter).GetItem(e.Position);
								ReadableAddress = MainModule.CreateFormattedAddressFromAddress(l_selectedAddress);
								Position = new LatLng(l_selectedAddress.Latitude, l_selectedAddress.Longitude);
								IsValidAddress = true;
								//Call call
								OnAddressSelect?.Invoke(this);
								autocomplete.ClearFocus();
								InputMethodManager l_inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
								l_inputMethodManager.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
							};
		}

		/// <summary>
		/// Marks the given text as a confirmed address without any lookup. If the field had focus,
		/// clearing it runs the focus handler, which then shows the checked icon.
		/// </summary>
		public void SetAddress(string p_address, double p_latitude, double p_longitude)
		{
			autocomplete.Text = p_address;
			IsValidAddress = true;
			ReadableAddress = p_address;
			Position = new LatLng(p_latitude, p_longitude);
			autocomplete.ClearFocus();
		}

	}
}
