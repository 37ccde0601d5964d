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
		// The screens use these names for the same codes.
		, Ignored = None
		, NowOnly = AllowImmediate
		, ScheduleOnly = AllowReservation
		, NowOrSchedule = AllowBoth
	}
}
