using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Data
{
	/// <summary>
	/// A service as the navigation strip shows it: a copy of its ServiceInfo, whether it is the
	/// selected one, and whether its icon still has to play the grow or shrink animation.
	/// </summary>
	public class ServiceInfoPlus : ServiceInfo
	{
		public bool IsSelected { get; set; }
		public bool Animate { get; set; }

		/// <summary>
		/// Selected when its id equals p_selected_service_id; no animation is pending at first.
		/// </summary>
		public ServiceInfoPlus(ServiceInfo p_service, int p_selected_service_id)
		{
			Id = p_service.Id;
			NameFr = p_service.NameFr;
			NameEn = p_service.NameEn;
			IsService = p_service.IsService;
			NeedLanguage = p_service.NeedLanguage;
			DestinationIsRequired = p_service.DestinationIsRequired;
			ShowAnimalOption = p_service.ShowAnimalOption;
			ShowEstimation = p_service.ShowEstimation;
			Icon = p_service.Icon;
			Order = p_service.Order;
			NoteFr = p_service.NoteFr;
			NoteEn = p_service.NoteEn;
			Form = p_service.Form;
			MapZoom = p_service.MapZoom;
			Discount = p_service.Discount;
			ShowDriverNote = p_service.ShowDriverNote;
			CustomerName = p_service.CustomerName;
			CallTime = p_service.CallTime;
			SourceAddress = p_service.SourceAddress;
			AllowCallCancel = p_service.AllowCallCancel;
			ShowMap = p_service.ShowMap;
			TimeOutMilSecondsFromCallStatusToDashboard = p_service.TimeOutMilSecondsFromCallStatusToDashboard;

			IsSelected = p_service.Id == p_selected_service_id;
		}
	}
}
