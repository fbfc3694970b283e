/*
 * Holds the user's default product id and converts it to a UserSettingsItem. The conversion goes
 * in this one direction only.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class UserSettings
    {
        public Guid DefaultProductId { get; set; }

        public UserSettingsItem ToUserSettingsItem()
        {
            return new UserSettingsItem { DefaultProductId = DefaultProductId };
        }
    }
}
