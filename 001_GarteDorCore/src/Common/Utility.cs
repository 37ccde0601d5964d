/*
 * Holds fixed build values and JSON helpers. IsDebug always returns false, GetEnvironment always
 * returns Unknown, and serialization goes through Newtonsoft.Json with its default settings.
 */
using Newtonsoft.Json;

namespace GarteDor.Core.Common
{
    public class Utility
    {
        public static bool IsDebug
        {
            get
            {
                return false;
            }
        }

        public static EnumEnvironment GetEnvironment()
        {
            return EnumEnvironment.Unknown;
        }

        public static string JsonSerialize(object p_data)
        {
            return JsonConvert.SerializeObject(p_data);
        }

        /// <summary>
        /// Returns default(T) for JSON null and throws on malformed JSON, as JsonConvert does.
        /// </summary>
        public static T JsonDeserialize<T>(string p_data)
        {
            return JsonConvert.DeserializeObject<T>(p_data);
        }
    }
}
