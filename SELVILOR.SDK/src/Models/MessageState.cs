/*
 * Message states with implicit values: UnRead 0, Read 1, Deleted 2.
 */
namespace SELVILOR.SDK.Models
{
	public enum MessageState
	{
		UnRead,
		Read,
		Deleted
	}
}
