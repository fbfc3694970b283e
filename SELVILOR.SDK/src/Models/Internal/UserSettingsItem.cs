/*
 * The wire form of user settings, built by UserSettings.ToUserSettingsItem.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class UserSettingsItem
    {
        public Guid DefaultProductId { get; set; }
    }
}
