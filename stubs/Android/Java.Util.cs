// Stand-in for the Android framework (Mono.Android): java.util as the project calls it.
using System.Globalization;

namespace Java.Util
{
    /// <summary>
    /// The device locale; Default follows the culture of the process, as Android follows the
    /// phone's language setting.
    /// </summary>
    public class Locale : Java.Lang.Object
    {
        readonly CultureInfo culture;

        public Locale(string language) { culture = new CultureInfo(language); }
        Locale(CultureInfo p_culture) { culture = p_culture; }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        /// <summary>Two-letter ISO 639 code, "en" for the invariant culture.</summary>
        public string Language
        {
            get
            {
                string l = culture.TwoLetterISOLanguageName;
                return (string.IsNullOrEmpty(l) || l == "iv") ? "en" : l;
            }
        }
    }
}
