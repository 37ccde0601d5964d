namespace GarteDor.Core.Model
{
    using System.Linq;
	using Newtonsoft.Json;

	/// <summary>
	/// Values are not in numeric order: Assigned is 100 while Completed is 6, so never compare
	/// states by size.
	/// </summary>
	public enum EnumGetCallStatus : short
    {
        Auto = 0,
        KeepGoing = 1,
        Canceled = 2,
        NoDriver = 3,
        KeepGoingSlow = 4,
        Assigned = 100,
        Completed = 6,
        NoLoad = 7,
        Started = 8,

        //Specific for GetCalls (custom Alladex behaviours)
        Remove = 101,

        //Other states returned from connectivity layer
        Error = 102,
        Unknown = 103,

        //Internal states
        None = 200, //starting state

        /// <summary>
        /// 500 here, not 100 as in the other enums, because 100 is already Assigned.
        /// </summary>
        InvalidSession = 500,
    }

    /// <summary>
    /// Plain request result, separate from the ride states above.
    /// </summary>
    public enum EnumGetCallXXXXStatus : short
    {
        Ok = 0,
        InvalidSession = 100,
        Error = -1,
    }
}
