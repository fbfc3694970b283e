/*
 * Sources of a number, with values fixed explicitly at 0, 1 and 2.
 */
namespace SELVILOR.SDK.Models
{
	public enum NumberSource
	{
		Ported = 0,
		Provisioned = 1,
		UnusedPool = 2
	}
}
