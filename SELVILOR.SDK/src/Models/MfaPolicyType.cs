namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// A user's MFA policy.
	/// </summary>
	public enum MfaPolicyType
	{
		None
	}
}
