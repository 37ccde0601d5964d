namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

	#region Enumerations

	/// <summary>
	/// Numbers run 0 to 6 without gaps.
	/// </summary>
	public enum EnumMapActionId : int
	{
		ShowOptions = 0,
		HideOptions = 1,
		Order = 2,
		MyOrders = 3,
		Estimate = 4,
		ShowServices = 5,
		Debug = 6,
		// The screens use these names for the same codes.
		AddressesExpanded = ShowOptions,
		AddressesCollapsed = HideOptions,
		Call = Order,
		ShowCallState = MyOrders,
		Settings = ShowServices,
		GoToServiceOptions = ShowServices,
	}
	#endregion
}
