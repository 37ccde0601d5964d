/*
 * Codes telling a screen whether an address or order field is required, optional, read-only or not
 * applicable.
 */
namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;
    using System.ComponentModel;

    /// <summary>
    /// Mandatory is 0 here but 1 in EnumOrderOption, so a cast between them changes meaning.
    /// </summary>
    public enum EnumSourceAddressOption : int
    {
        Mandatory = 0,
        ReadOnly = 1,
    }

    public enum EnumOrderOption : int
    {
        NotApplicable = -1,
        Optional = 0,
        Mandatory = 1,
        ReadOnly = 2,
    }

    /// <summary>
    /// Several names share one code, so ToString on such a value may return any of them.
    /// </summary>
    public enum EnumServiceNeedDestination : int
    {
        NotApplicable = -1,
        Optional = 0,
        Mandatory = 1,
        // The screens use these names for the same codes.
        YesRequired = Mandatory,
        Required = Mandatory,
        SkipIt = NotApplicable,
        NoNeed = NotApplicable,
    }
}
