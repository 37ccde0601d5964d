/*
 * Reports new pickup or drop-off coordinates after a map marker is dragged.
 */
namespace GarteDor.Core.Interfaces
{
	public interface IMapMarkerDrag
	{
		void OnPickupChange(double p_latitude, double p_longitude);
		void OnDropChange(double p_latitude, double p_longitude);
	}
}
