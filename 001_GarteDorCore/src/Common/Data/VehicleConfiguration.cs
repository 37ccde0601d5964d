/*
 * Plain holder of a vehicle configuration's id, name and type id.
 */
namespace GarteDor.Core.Common.Data
{
    public class VehicleConfiguration
    {
        public int Id { get; set; }
        public string Name { get; set; }        
        public int TypeId { get; set; }
    }
}
