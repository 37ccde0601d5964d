/*
 * Bundles the vehicle type and configuration lists with the selected configuration. It has no
 * logic, so nothing here keeps SelectedVehicle in Vehicles.
 */
using System.Collections.Generic;

namespace GarteDor.Core.Common.Data
{
    public class VehicleSelectDialogData
    {
        public List<VehicleType> VehicleTypes { get; set; }
        public List<VehicleConfiguration> Vehicles { get; set; }
        public VehicleConfiguration SelectedVehicle { get; set; }       
    }
}
