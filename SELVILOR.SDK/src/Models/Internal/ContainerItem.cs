using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// A typed record with four fixed name/value slots. Only the slots are serialized.
    /// </summary>
    [Serializable]
    public class ContainerItem
    {
        public string ItemTypeName { get; set; }
        public string String1Name { get; set; }
        public string String1Value { get; set; }
        public string String2Name { get; set; }
        public string String2Value { get; set; }
        public string String3Name { get; set; }
        public string String3Value { get; set; }
        public string String4Name { get; set; }
        public string String4Value { get; set; }

        /// <summary>
        /// Reads the value of the slot with that name (null if none has it). A write to a name no
        /// slot has takes the first slot without a name; with none free it throws.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string this[string name]
        {
            get
            {
                switch (Array.IndexOf(Names, name))
                {
                    case 0: return String1Value;
                    case 1: return String2Value;
                    case 2: return String3Value;
                    case 3: return String4Value;
                    default: return null;
                }
            }

            set
            {
                int slot = Array.IndexOf(Names, name);
                if (slot < 0) slot = Array.FindIndex(Names, string.IsNullOrEmpty);

                switch (slot)
                {
                    case 0: String1Name = name; String1Value = value; break;
                    case 1: String2Name = name; String2Value = value; break;
                    case 2: String3Name = name; String3Value = value; break;
                    case 3: String4Name = name; String4Value = value; break;
                    default: throw new InvalidOperationException("No free slot for " + name);
                }
            }
        }

        private string[] Names
        {
            get { return new[] { String1Name, String2Name, String3Name, String4Name }; }
        }
    }
}
