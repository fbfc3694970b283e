/*
 * International zones 0 to 3, written to JSON by member name, such as "Zone1", rather than by
 * number.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SuperCommon;


namespace SELVILOR.SDK.Models
{
	[Serializable]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum InternationalZone
	{
		[DisplayName("Standard")]
		None = 0,

		[DisplayName("Zone 1")]
		Zone1 = 1,

		[DisplayName("Zone 2")]
		Zone2 = 2,

		[DisplayName("Zone 3")]
		Zone3 = 3
	}
}
