using GarteDor.Core.Business;
using GarteDor.Core.Model;
using Java.Util;

namespace GarteDor.Droid.Common.Data
{
	/// <summary>
	/// The settings of the service the current booking is for, copied from its ServiceInfo. The name
	/// is taken in the device language, and the numeric flags become booleans.
	/// </summary>
	public class ServiceInfoForCall
	{
		public int Id { get; private set; }
		public string Name { get; private set; }
		public float MapZoom { get; private set; }
		public EnumServiceNeedDestination DestinationIsRequired { get; private set; }
		public bool ShowEstimation { get; private set; }
		public bool ShowMap { get; private set; }
		public bool AllowCallCancel { get; private set; }

		/// <summary>
		/// An id that is no longer stored loads the default service (Operations.GetService).
		/// </summary>
		public ServiceInfoForCall(int p_service_id)
		{
			LoadFrom(Operations.GetService(p_service_id));
		}

		/// <summary>
		/// ShowMap and AllowCallCancel are stored as numbers; only 1 counts as true.
		/// </summary>
		public void LoadFrom(ServiceInfo p_service)
		{
			Id = p_service.Id;
			Name = p_service.GetName(Locale.Default.Language);
			MapZoom = p_service.MapZoom;
			DestinationIsRequired = p_service.DestinationIsRequired;
			ShowEstimation = p_service.ShowEstimation;
			ShowMap = p_service.ShowMap == 1;
			AllowCallCancel = p_service.AllowCallCancel == 1;
		}
	}
}
