namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The calling application, sent by name as the "AppType" post key.
	/// </summary>
	public enum AppType
	{
		None,
		NotSet,
		WF,
		Management,
		PrireNia,
		SdkUser
	}
}
