/*
 * Report kinds numbered implicitly 0 to 2, with Detail as the default.
 */
namespace SELVILOR.SDK.Models
{
	public enum ReportType
	{
		Detail,
		Exception,
		UserMfaPolicies
	}
}
