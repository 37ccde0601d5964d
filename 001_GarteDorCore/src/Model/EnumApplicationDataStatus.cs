/*
 * Status of an application data reply. ApplicationData persists data only on Ok.
 */
namespace GarteDor.Core.Model
{
	public enum EnumApplicationDataStatus
	{
		Ok = 0,
		InvalidSession = 100,
		Error = -1
	}
}
