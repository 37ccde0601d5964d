/*
 * Reports a selected service, or the name of a service that could not be found.
 */
using GarteDor.Core.Model;

namespace GarteDor.Core.Interfaces
{
	public interface IServiceChangeListener
	{
		void OnServiceSelected(ServiceInfo item);
		void OnSelectedServiceNotFound(string serviceName);
	}
}
