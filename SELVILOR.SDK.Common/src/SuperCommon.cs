using System;
using SELVILOR.SDK.Common;

namespace SuperCommon
{
    //Marks an enum whose values pack one atom per level: levels[i] is the enum type of level i + 1 (counted from the root)
    //and masks[i] selects its bits. Read by HeWrapper<T>.
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
    public class HeirarchicalEnumAttribute : Attribute
    {
        public Type[] levels;
        public int[] masks;
        public int nullValue;

        public HeirarchicalEnumAttribute(int nullValue, int[] masks, Type[] levels)
        {
            this.nullValue = nullValue;
            this.masks = masks;
            this.levels = levels;
        }
    }

    //The short name shown to users for an enum member, an optional longer description and an optional tag.
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute() { }
        public DisplayNameAttribute(string displayName) { DisplayName = displayName; }
        public DisplayNameAttribute(string displayName, string displayDesc) { DisplayName = displayName; DisplayDesc = displayDesc; }

        public string DisplayName { get; set; }
        public string DisplayDesc { get; set; }
        public string Tag { get; set; }
    }

    //Reads the [DisplayName] of enum members from generic code.
    public static class DisplayWrapper<T> where T : struct, IConvertible
    {
        //The display name, or the member's name when it has none
        public static string GetDisplayName(T value) { return ((Enum)(object)value).ToDisplayName(); }
        //The description, or null when the member has none
        public static string GetDisplayDesc(T value) { return ((Enum)(object)value).GetDisplayNameAttribute()?.DisplayDesc; }
        //The member whose display name is the text, else the member (or number) the text names
        public static T ToEnumValue(string text, bool ignoreCase)
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(GetDisplayName(value), text, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) { return value; }
            }
            return (T)Enum.Parse(typeof(T), text, ignoreCase);
        }
    }

    public static class ExternalEnumWrapper<T> where T : struct, IConvertible
    {
        //The value boxed as Enum: a cast to an external enum with the same numeric values and underlying type unboxes it as that enum.
        public static Enum ConvertToExternal(T value) { return (Enum)(object)value; }
    }
}
