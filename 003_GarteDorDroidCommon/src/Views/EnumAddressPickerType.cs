namespace GarteDor.Droid.Common.Views
{
	/// <summary>
	/// Which address of the current call an address picker loads and shows.
	/// </summary>
	public enum EnumAddressPickerType
	{
		Source,
		Destination
	}
}
