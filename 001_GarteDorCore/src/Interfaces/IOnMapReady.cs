/*
 * Single callback that is raised once the map is ready for use.
 */
namespace GarteDor.Core.Interfaces
{
	public interface IOnMapReady
	{
		void OnMapReady();
	}
}
