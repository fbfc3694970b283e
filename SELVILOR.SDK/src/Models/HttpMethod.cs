/*
 * Lists HTTP verbs with their upper-case names as display labels. GET is 0, so it is the default
 * value.
 */
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	public enum HttpMethod
	{
		[DisplayName("GET")]
		GET,

		[DisplayName("POST")]
		POST,

		[DisplayName("HEAD")]
		HEAD,

		[DisplayName("PUT")]
		PUT,

		[DisplayName("PATCH")]
		PATCH,

		[DisplayName("DELETE")]
		DELETE,

		[DisplayName("CONNECT")]
		CONNECT,

		[DisplayName("OPTIONS")]
		OPTIONS,

		[DisplayName("TRACE")]
		TRACE,

		/// <summary>
		/// Pinned to 10, so 9, which would follow TRACE at 8, has no member.
		/// </summary>
		[DisplayName("NONE")]
		NONE = 10
	}
}
