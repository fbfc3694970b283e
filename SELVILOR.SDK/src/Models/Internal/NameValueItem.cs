using System;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// One named string value.
    /// </summary>
    [Serializable]
    public class NameValueItem
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public NameValueItem()
        {
        }

        public NameValueItem(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public static class NameValueItemExtensions
    {
        /// <summary>
        /// The item's Value, or def when the item is null (e.g. a FirstOrDefault that found none).
        /// </summary>
        public static string ValueOrDefault(this NameValueItem item, string def)
        {
            return item == null ? def : item.Value;
        }
    }
}
