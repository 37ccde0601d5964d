/*
 * Check results, covering no action, suggested or required upgrade, and settings update, plus
 * invalid session (100) and error (-1).
 */
namespace GarteDor.Core.Model
{
	public enum EnumCheckApplicationStatus
	{
		None = 0,
		AskAppUpgrade = 1,
		MustAppUpgrade = 2,
		UpdateAppSettings = 3,
		AskAppUpgradeAndUpdadeAppSettings = 4,
		InvalidSession = 100,
		Error = -1
	}
}
