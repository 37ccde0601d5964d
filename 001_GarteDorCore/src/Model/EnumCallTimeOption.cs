namespace GarteDor.Core.Model
{
	/// <summary>
	/// None is -1; the other three values are 0, 1 and 2.
	/// </summary>
	public enum EnumCallTimeOption
	{
		None = -1,
		AllowImmediate = 0,
		AllowReservation = 1,
		AllowBoth = 2
	}
}
