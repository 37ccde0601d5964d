/*
 * Platform codes, with -1 meaning none was recognised.
 */
namespace GarteDor.Core.Common
{
	public enum EnumEnvironment
	{
		Unknown = -1,
		Android = 1,
		IOS = 2
	}
}
