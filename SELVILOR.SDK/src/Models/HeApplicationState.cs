/*
 * Packs an application and a message state into one integer with the same two masks as
 * HeAppModule, so each member is an application part plus a state part.
 */
using System;
using SuperCommon;

namespace SELVILOR.SDK.Models
{
	[HeirarchicalEnum(0, new int[] { 0xFF00000, 0xFF000 }, new Type[] { typeof(ApplicationName), typeof(ApplicationState) })]
	public enum HeApplicationState
	{
		// 0x101000 splits into 0x100000 and 0x1000. The state part 0x1000 recurs as the None part
		// of every application, and 0x2000 does the same for Deleted.
		[DisplayName("None")]
		None_None_ = 0x101000,

		[DisplayName("CFT None")]
		CFT_None_ = 0x2101000,

		[DisplayName("CFT Synced")]
		CFT_Synced_ = 0x2111000,

		[DisplayName("CFT Skipped")]
		CFT_Skipped_ = 0x2112000,

		[DisplayName("CFT Deleted")]
		CFT_Deleted_ = 0x2102000,


		[DisplayName("RFConnect None")]
		RFConnect_None_ = 0x2201000,

		[DisplayName("RFConnect Synced")]
		RFConnect_Synced_ = 0x2211000,

		[DisplayName("RFConnect Skipped")]
		RFConnect_Skipped_ = 0x2212000,

		[DisplayName("RFConnect Deleted")]
		RFConnect_Deleted_ = 0x2202000,


		[DisplayName("Home Portal UnRead")]
		Portal_None_ = 0x1101000,

		[DisplayName("Home Portal Read")]
		Portal_Read_ = 0x1121000,

		[DisplayName("Home Portal Deleted")]
		Portal_Deleted_ = 0x1102000
	}
}
