/*
 * Callbacks that ApplicationData.StartAsync uses to report a finished reply or a failed request.
 */
using GarteDor.Core.Model;

namespace GarteDor.Core.Interfaces
{
	public interface IApplicationDataListener
	{
		void OnApplicationDataCompleted(ApplicationDataResponse response);
		void OnRequestFaulted();
	}
}
