/*
 * Status codes for cell verification, the country list and the customer service address.
 */
namespace GarteDor.Core.Model
{
	public enum EnumVerifyCellStatus : int
    {
        Success = 0,
        Failed = -1,
        Invalid = -10,
    }

    public enum EnumGetCountriesStatus : int
    {
        Ok = 0,
        Error = -1,
    }

    /// <summary>
    /// Backed by short, unlike the two int enums beside it.
    /// </summary>
    public enum EnumGetCustomerServiceUrlStatus : short
    {
        Ok = 0,
        Error = -1,
        NoServer = -10,
    }
	
}
