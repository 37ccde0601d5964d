// Stand-in for the dispatch server: the shape of its reference data, read from data.json beside it.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GarteDor.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GarteDor.Stubs.DispatchServer
{
    /// <summary>
    /// What the server answers from its data file: the application data the app downloads (in
    /// Core's own classes), the countries, the app versions, the fare and the feedback form texts.
    /// The file names the members as the C# code does, not by their wire keys.
    /// </summary>
    public class ReferenceData : ApplicationDataResponse
    {
        public string StandIn { get; set; }
        public List<Country> Countries { get; set; }
        public string CurrentVersion { get; set; }
        public string MinimumVersion { get; set; }
        public string SettingsDate { get; set; }
        public double BaseFare { get; set; }
        public double FarePerKm { get; set; }
        public GetFeedbackServiceFormTypeLabelsResponse FeedbackLabels { get; set; }

        public static ReferenceData Load(string p_path)
        {
            return JsonConvert.DeserializeObject<ReferenceData>(File.ReadAllText(p_path),
                new JsonSerializerSettings { ContractResolver = new MemberNameResolver() });
        }

        class MemberNameResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo p_member, MemberSerialization p_serialization)
            {
                JsonProperty l_property = base.CreateProperty(p_member, p_serialization);
                l_property.PropertyName = p_member.Name;
                return l_property;
            }
        }
    }

    public class Country
    {
        public string Name { get; set; }
        public string IsoCode { get; set; }
        public string Code { get; set; }
    }
}
