namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The automatic report option of an allowed sender, stored by name.
	/// </summary>
	public enum AutoReportOption
	{
		None
	}
}
