/*
 * Names each application and each module within an application as one packed integer, with a
 * display label on every member. The bits under 0xFF00000 carry the application, and the bits
 * under 0xFF000 carry the module. All CFT members therefore share 0x2100000. RFConnect, SharpOSA,
 * Admin, Printer, MobileApp and Custom have zero in their module bits.
 */
using System;
using SuperCommon;


namespace SELVILOR.SDK.Models
{
	/// <summary>
	/// The masks and types are listed in matching order. For example, CFT_Orchestrate 0x2121000
	/// masked with 0xFF000 gives 0x21000, which is the value of Module.Orchestreate.
	/// </summary>
	[HeirarchicalEnum(0, new int[] { 0xFF00000, 0xFF000 }, new Type[] { typeof(ApplicationName), typeof(Module) })]
	public enum HeAppModule
	{
		/** Cloud Fax Toolkit **/

		[DisplayName("CFT")]
		CFT = 0x2100000,

		[DisplayName("Drop Folder")]
		CFT_DropFolder = 0x2111000,
		
		[DisplayName("Inbound")]
		CFT_Inbound = 0x2112000,
		
		[DisplayName("Outbound Result")]
		CFT_OutboundResult = 0x2114000,
		
		[DisplayName("Ad Allowed Sender Sync")]
		CFT_AdAllowedSenderSync = 0x2115000,
		
		[DisplayName("AdSync User")]
		CFT_AdUserSync = 0x2116000,
		
		[DisplayName("Alert")]
		CFT_Alert = 0x2117000,
		
		[DisplayName("High Availability")]
		CFT_HighAvailability = 0x2118000,
		
		[DisplayName("Outbound Result Sync")]
		CFT_OutboundResultSync = 0x2119000,

		[DisplayName("Orchestrate")]
		CFT_Orchestrate = 0x2121000,


		/** RFConnect **/

		[DisplayName("RF Connect Webservice")]
		RFConnect = 0x2200000,


		/** Sharp OSA **/

		[DisplayName("Sharp OSA MFP Application")]
		SharpOSA = 0x3300000,


		/** Admin Portal **/

		[DisplayName("Admin Portal")]
		Admin = 0x1200000,


		/** Desktop Printer Application **/

		[DisplayName("Desktop Printer Application")]
		Printer = 0x3100000,
		
		
		/** MobileApp **/

		[DisplayName("Mobile App")]
		MobileApp = 0x3200000,
		
		
		/** ANY CUSTOM APP OR INTEGRATOR **/

		[DisplayName("Any Custom Application or Integrator")]
		Custom = 0x4100000,
	}
}
