using System;
using System.Reflection;
using SuperCommon;

namespace SELVILOR.SDK.Common
{
    public static class EnumExtensions
    {
        //The [DisplayName] of the member, or null when it has none (or the value is no single member)
        public static DisplayNameAttribute GetDisplayNameAttribute(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            return field == null ? null : (DisplayNameAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayNameAttribute), false);
        }

        //The display name, or the member's name when it has none
        public static string ToDisplayName(this Enum value)
        {
            return value.GetDisplayNameAttribute()?.DisplayName ?? value.ToString();
        }
    }
}
