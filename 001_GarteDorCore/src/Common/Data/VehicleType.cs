/*
 * Plain holder of a vehicle type's id and name and of whether to show the electric, hybrid and gas
 * options.
 */
namespace GarteDor.Core.Common.Data
{
    public class VehicleType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool ShowElectric { get; set; }
        public bool ShowHybrid { get; set; }
        public bool ShowGaz { get; set; }
    }
}
