using System.Collections.Generic;
using Android.Content;
using Android.Locations;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace GarteDor.Droid.Common.Adapters
{
	/// <summary>
	/// Suggestions for an address field. The typed text is looked up with the Geocoder on the
	/// filter's worker thread, and each match is a row (row_address_item) with the formatted address.
	/// </summary>
	public class AddressAutoCompleteAdapter : ArrayAdapter<Address>, IFilterable
	{
		const int MaxResults = 5;

		public AddressAutoCompleteAdapter(Context p_context) : base(p_context, Resource.Layout.row_address_item)
		{
			Filter = new AddressFilter(this);
		}

		public Filter Filter { get; private set; }

		public override View GetView(int p_position, View p_convert_view, ViewGroup p_parent)
		{
			View l_view = p_convert_view ?? LayoutInflater.From(Context).Inflate(Resource.Layout.row_address_item, p_parent, false);
			l_view.FindViewById<TextView>(Resource.Id.lbl_line1).Text = MainModule.CreateFormattedAddressFromAddress(GetItem(p_position));
			return l_view;
		}

		/// <summary>
		/// The matches replace the adapter's items when they are published; the chosen row's text
		/// becomes the formatted address.
		/// </summary>
		class AddressFilter : Filter
		{
			readonly AddressAutoCompleteAdapter adapter;

			public AddressFilter(AddressAutoCompleteAdapter p_adapter)
			{
				adapter = p_adapter;
			}

			protected override FilterResults PerformFiltering(ICharSequence p_constraint)
			{
				FilterResults l_results = new FilterResults();
				if (p_constraint != null)
				{
					IList<Address> l_addresses = new Geocoder(adapter.Context).GetFromLocationName(p_constraint.ToString(), MaxResults);
					l_results.Values = new JavaList<Address>(l_addresses);
					l_results.Count = l_addresses.Count;
				}
				return l_results;
			}

			protected override void PublishResults(ICharSequence p_constraint, FilterResults p_results)
			{
				adapter.Clear();
				if (p_results.Count > 0)
					adapter.AddAll((JavaList<Address>)p_results.Values);
			}

			public override string ConvertResultToString(Object p_result_value)
			{
				return MainModule.CreateFormattedAddressFromAddress((Address)p_result_value);
			}
		}
	}
}
