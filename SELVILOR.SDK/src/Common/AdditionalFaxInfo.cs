/*
 * Combinable flags for extra fax query options. Each option is a separate bit, so
 * IncludeOnlyFaxesWithAvailableFile | IncludeAiCategoriesInReply is 1 | 8 = 9, and None is 0.
 */
using System;
using SuperCommon;

namespace SELVILOR.SDK.Common
{
    [Flags]
    public enum AdditionalFaxInfo
    {
        None = 0,

        [DisplayName("OnlyShowAvailableFaxFile")]
        IncludeOnlyFaxesWithAvailableFile = 1,

        [DisplayName("IncludeDetailedCallInfo")]
        IncludeDetailedCallInfoInReply = 2,

        [DisplayName("IncludeWorkflowStatus")]
        IncludeWorkflowStatusInReply = 4,

        [DisplayName("IncludeCategories")]
        IncludeAiCategoriesInReply = 8
    }
}
