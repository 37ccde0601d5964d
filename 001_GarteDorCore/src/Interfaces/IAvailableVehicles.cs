/*
 * Lets a screen ask for drivers near a point and receive the finished AvailableDrivers task,
 * whatever its outcome.
 */
using GarteDor.Core.Model;
using System.Threading.Tasks;

namespace GarteDor.Core.Interfaces
{
	public interface IAvailableVehicles
	{
		void GetAvailableVehicles(double p_latitude, double p_longitude);
		int OnAvailableVehiclesComplete(Task<AvailableDriversResponse> p_task);
	}
}
