namespace GarteDor.Core.Model
{
    /// <summary>
    /// A country of the registration list: name, dialing code and ISO code.
    /// </summary>
    public class CountryItem
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string Iso { get; set; }

        public CountryItem(string p_name, string p_code, string p_iso)
        {
            Name = p_name;
            Code = p_code;
            Iso = p_iso;
        }

        /// <summary>
        /// The spinner text, the name followed by the dialing code, for example "Canada (+1)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Code);
        }
    }
}
