/*
 * Converts database rows into model objects and string arrays into int arrays. Each table type has
 * a single-row helper that creates the model object and calls its Load. The Convert overloads are
 * chosen by argument type, and the list versions apply the single-row helper to each element in
 * order.
 */
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using System;
using System.Collections.Generic;

namespace GarteDor.Core.Common
{
    public class UtilityConverter
    {
        #region table to model

        /// <summary>
        /// Load fills the new ServiceInfo from the row; a null row is passed on unchanged.
        /// </summary>
        public static ServiceInfo TableServiceToServiceInfo(TableService p_service)
        {
            ServiceInfo l_service_info = new ServiceInfo();
            l_service_info.Load(p_service);
            return l_service_info;
        }

        public static LanguageInfo TableLanguageToLanguageInfo(TableLanguage p_language)
        {
            LanguageInfo l_language_info = new LanguageInfo();
            l_language_info.Load(p_language);
            return l_language_info;
        }

        public static VehicleConfigurationInfo TableVehicleToVehicleInfo(TableVehicleConfiguration p_vehicle)
        {
            VehicleConfigurationInfo l_vehicle_info = new VehicleConfigurationInfo();
            l_vehicle_info.Load(p_vehicle);
            return l_vehicle_info;
        }
        #endregion

        /// <summary>
        /// Parses each string with int.Parse, so {"3","12"} gives {3,12}. A non-numeric or
        /// out-of-range entry throws, which stops the whole conversion. A null array throws, and an
        /// empty array gives an empty one.
        /// </summary>
        public static int[] Convert(string[] p_values)
        {
            int[] l_result = new int[p_values.Length];
            for (int i = 0; i < p_values.Length; ++i)
            {
                l_result[i] = int.Parse(p_values[i]);
            }
            return l_result;
        }

        #region  services

        public static ServiceInfo Convert(TableService p_service)
        {
            return TableServiceToServiceInfo(p_service);
        }

        /// <summary>
        /// Keeps the input order; an empty list gives an empty list, and a null list throws on
        /// Count.
        /// </summary>
        public static List<ServiceInfo> Convert(List<TableService> p_services)
        {
            List<ServiceInfo> l_service_info = null;

            int l_length = p_services.Count;

            // Capacity is set to the input count, so adding the converted items never resizes the
            // list.
            l_service_info = new List<ServiceInfo>(l_length);

            for (int i = 0; i < l_length; ++i)
            {
                l_service_info.Add(TableServiceToServiceInfo(p_services[i]));
            }

            return l_service_info;
        }

        #endregion

        #region languages

        /// <summary>
        /// Same pattern as the service overload: one LanguageInfo per row, in order, and a null
        /// list throws.
        /// </summary>
        public static List<LanguageInfo> Convert(List<TableLanguage> p_languages)
        {
            List<LanguageInfo> l_language_info = null;

            int l_length = p_languages.Count;

            l_language_info = new List<LanguageInfo>(l_length);

            for (int i = 0; i < l_length; ++i)
            {
                l_language_info.Add(TableLanguageToLanguageInfo(p_languages[i]));
            }

            return l_language_info;
        }

        #endregion

        #region vehicles

        /// <summary>
        /// One VehicleConfigurationInfo per row in input order; an empty input returns an empty
        /// list.
        /// </summary>
        public static List<VehicleConfigurationInfo> Convert(List<TableVehicleConfiguration> p_vehicles)
        {
            List<VehicleConfigurationInfo> l_vehicle_info = null;

            int l_length = p_vehicles.Count;

            l_vehicle_info = new List<VehicleConfigurationInfo>(l_length);

            for (int i = 0; i < l_length; ++i)
            {
                l_vehicle_info.Add(TableVehicleToVehicleInfo(p_vehicles[i]));
            }

            return l_vehicle_info;
        }

        #endregion
    }
}
