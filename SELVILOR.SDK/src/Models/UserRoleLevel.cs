namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The role an ACL grants on its entity.
	/// </summary>
	public enum UserRoleLevel
	{
		None
	}
}
