namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The kind of entity an ACL's EntityId names.
	/// </summary>
	public enum ACLType
	{
		Product
	}
}
