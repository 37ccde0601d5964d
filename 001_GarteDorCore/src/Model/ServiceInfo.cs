/*
 * Describes one orderable service: its names, notes, icon, order, discount, map zoom and the
 * options that shape its call form. Load copies a TableService row, turning the flag columns into
 * bools by comparing them with 1 and parsing the numeric option columns into enums. GetName picks
 * the French or English name and appends the discount. ApplicationDataResponse delivers a list of
 * these under key "d".
 */
#region

using System;
using GarteDor.Core.DB;
using Newtonsoft.Json;

#endregion

namespace GarteDor.Core.Model
{
    public class ServiceInfo
    {
        #region Properties

        [JsonProperty("a")]
        public int Id { get; set; }

        [JsonProperty("b")]
        public string NameFr { get; set; }

        [JsonProperty("c")]
        public string NameEn { get; set; }

        [JsonProperty("d")]
        public bool IsService { get; set; }

        [JsonProperty("e")]
        public bool NeedLanguage { get; set; }

        [JsonProperty("f")]
        public EnumServiceNeedDestination DestinationIsRequired { get; set; }

        [JsonProperty("g")]
        public bool ShowAnimalOption { get; set; }

        [JsonProperty("h")]
        public bool ShowEstimation { get; set; }

        [JsonProperty("i")]
        public string Icon { get; set; }

        [JsonProperty("j")]
        public Int16 Order { get; set; }

        [JsonProperty("k")]
        public string NoteFr { get; set; }

        [JsonProperty("l")]
        public string NoteEn { get; set; }

        [JsonProperty("m")]
        public EnumFormType Form { get; set; }

        [JsonProperty("n")]
        public float MapZoom { get; set; }

        [JsonProperty("o")]
        public Int16 Discount { get; set; }

        [JsonProperty("p")]
        public bool ShowDriverNote { get; set; }

        [JsonProperty("q")]
        public EnumOrderOption CustomerName { get; set; }

        [JsonProperty("r")]
        public EnumCallTimeOption CallTime { get; set; }

        [JsonProperty("s")] 
        public EnumSourceAddressOption SourceAddress { get; set; }

        [JsonProperty("t")]
        public Int16 AllowCallCancel { get; set; }

        [JsonProperty("u")]
        public short ShowMap { get; set; }

        [JsonProperty("v")]
        public int TimeOutMilSecondsFromCallStatusToDashboard { get; set; }

        #endregion

        #region Methods

        public void Load(TableService p_service)
        {
            Id = p_service.Id;

            NameFr = p_service.NameFr;

            NameEn = p_service.NameEn;

            // Only the value 1 gives true; 0, 2 or any other value gives false, and the same holds
            // for each flag below.
            IsService = p_service.IsService == 1;

            NeedLanguage = p_service.NeedLanguage == 1;

            // The column is turned into text and parsed back. Enum.Parse accepts a numeric string,
            // so 2 becomes the member whose value is 2, and a number with no named member still
            // parses to that raw value instead of throwing.
            DestinationIsRequired = (EnumServiceNeedDestination)Enum.Parse(typeof(EnumServiceNeedDestination), p_service.DestinationIsRequired + "");

            ShowAnimalOption = p_service.ShowAnimalOption == 1;

            ShowEstimation = p_service.ShowEstimation == 1;

            Icon = p_service.Icon;

            Order = p_service.Order;

            NoteFr = p_service.NoteFr;

            NoteEn = p_service.NoteEn;

            Form = (EnumFormType)Enum.Parse(typeof(EnumFormType), p_service.Form + "");

            MapZoom = p_service.MapZoom;

            Discount = p_service.Discount;

            ShowDriverNote = p_service.ShowDriverNote == 1;

            CustomerName = (EnumOrderOption)Enum.Parse(typeof(EnumOrderOption), p_service.CustomerName + "");

            CallTime = (EnumCallTimeOption)Enum.Parse(typeof(EnumCallTimeOption), p_service.CallTime + "");

            SourceAddress = (EnumSourceAddressOption)Enum.Parse(typeof(EnumSourceAddressOption), p_service.SourceAddress + "");

            // AllowCallCancel and ShowMap stay numeric, unlike the flags above, and pass through
            // unchanged.
            AllowCallCancel = p_service.AllowCallCancel;

            ShowMap = p_service.ShowMap;

            TimeOutMilSecondsFromCallStatusToDashboard = p_service.TimeOutMilSecondsFromCallStatusToDashboard;
        }

        /// <summary>
        /// A null p_language throws. With Discount 15 and language "fr", a NameFr of "Taxi" becomes
        /// "Taxi -15%"; a Discount of 0 or less leaves the name as it is.
        /// </summary>
        public string GetName(string p_language)
        {
            string l_name = p_language.Equals("fr", StringComparison.OrdinalIgnoreCase) ? NameFr : NameEn;

            if (Discount > 0)
            {
                l_name = l_name + " " + ((-1 * Discount)) + "%";
            }

            return l_name;
        }

        #endregion
    }
}
