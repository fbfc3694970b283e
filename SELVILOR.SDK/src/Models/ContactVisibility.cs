namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// Who sees a contact. Sent by name in contact search filters.
	/// </summary>
	public enum ContactVisibility
	{
		Global,
		Public,
		Private
	}
}
