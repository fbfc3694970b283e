/*
 * Item states with DisplayName labels. None is 0x1000 rather than zero, so a default value of 0
 * matches no member.
 */
using SuperCommon;

namespace SELVILOR.SDK.Models
{
    public enum ApplicationState
    {
        [DisplayName("None")]
        None = 0x1000,
        [DisplayName("Deleted")]
        Deleted = 0x2000,

        [DisplayName("Synced")]
        Synced = 0x11000,
        [DisplayName("Skipped")]
        Skipped = 0x12000,
        [DisplayName("Read")]
        Read = 0x21000,
    }
}
