namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    /// <summary>
    /// Starts at 1, so a default zero matches no form; Debug at 200 stays clear of the other
    /// values.
    /// </summary>
    public enum EnumFormType : int
    {
        Call = 1,
        Map = 2,
        Phone = 3,
        DialogFeedback = 4,
        Debug = 200,
        // The screens use these names for the same codes.
        HTTaxi = Map,
        CarCall = Map,
        CallForm = Phone,
        FeedbackForm = DialogFeedback,
    }
}
