/*
 * Message priorities rising in value from UnAssigned at 0 to High at 3, each with a display label
 * and a description.
 */
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	public enum MessagePriority
	{
		[DisplayName("None", "No Priority has been set.")]
		UnAssigned,
		[DisplayName("Low", "Informational messages.")]
		Low,
		[DisplayName("Medium", "Message is not time sensitive but requires attention.")]
		Medium,
		[DisplayName("High", "Message is urgent.  Immediate attention is necessary.")]
		High
	}
}
