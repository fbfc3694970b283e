namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// These values equal the lower part (mask 0xFF000) of the HeAppModule entries. For example,
	/// Inbound 0x12000 pairs with CFT_Inbound 0x2112000, so both enums must change together.
	/// </summary>
	public enum Module
	{
		/** Defaults **/
		Default = 0x1000, // This is used for the TOP level default module

		/** Cloud Fax Toolkit **/
		DropFolder = 0x11000,
		Inbound = 0x12000,
		OutboundResult = 0x14000,
		AdAllowedSenderSync = 0x15000,
		AdUserSync = 0x16000,
		Alert = 0x17000,
		HighAvailability = 0x18000,
		OutboundResultSync = 0x19000,
		Orchestreate = 0x21000
	}
}
