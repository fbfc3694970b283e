namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// An account's two-factor policy. It travels as its name; an unknown name reads as None.
	/// </summary>
	public enum Acct2FASetting
	{
		None
	}
}
