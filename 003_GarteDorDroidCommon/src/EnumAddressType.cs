namespace GarteDor.Droid.Common
{
	/// <summary>
	/// Which address of the call a screen works on. Pickup and Drop are the names the map balloon
	/// and the address dialog use for Source and Destination.
	/// </summary>
	public enum EnumAddressType
	{
		None = 0,
		Source = 1,
		Destination = 2,
		Pickup = Source,
		Drop = Destination
	}
}
