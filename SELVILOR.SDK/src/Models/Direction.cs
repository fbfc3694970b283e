namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// Fax direction, sent by name as "FaxDirection". NotSet is 0, so a default value filters on
	/// neither direction.
	/// </summary>
	public enum Direction
	{
		NotSet = 0,
		Inbound,
		Outbound
	}
}
