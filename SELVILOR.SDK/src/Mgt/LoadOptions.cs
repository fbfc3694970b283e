/*
 * Combinable load flags. AllWithAcls is 1 | 2 | 4 = 7, and AllNoAcls adds SuppressAcls to make 15.
 */
using System;

namespace SELVILOR.SDK.Mgt
{
    [Flags]
    public enum LoadOptions
    {
        LoadProducts = 1,
        LoadLogins = 2,
        LoadCoverPages = 4,
        SuppressAcls = 8,
        AllWithAcls = LoadProducts | LoadLogins | LoadCoverPages,
        AllNoAcls = AllWithAcls | SuppressAcls
    }
}
