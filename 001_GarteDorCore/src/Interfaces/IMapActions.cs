/*
 * Receives a map action chosen by its EnumMapActionId.
 */
using GarteDor.Core.Model;

namespace GarteDor.Core.Interfaces
{
	public interface IMapActions
	{
		void OnAction(EnumMapActionId p_action);
	}
}
