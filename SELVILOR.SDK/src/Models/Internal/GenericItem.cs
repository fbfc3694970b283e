/*
 * A named bag of string values, stored as a list of NameValueItem pairs and read through lookup
 * helpers. Reads and writes go through GetItem, which by default matches names case-insensitively
 * and returns the first match. SetNamedValue changes that match in place, or adds a new pair when
 * nothing matches. The indexers are left out of JSON and XML serialization, so only ItemTypeName
 * and Values are written.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class GenericItem
    {
        public GenericItem()
        {

        }

        public string ItemTypeName { get; set; }
        public List<NameValueItem> Values { get; set; }




        [JsonIgnore]
        [XmlIgnore]
        public string this[string name]
        {
            get { return this.GetNamedValue(name); }
            set { this.SetNamedValue(name, value); }
        }

        [JsonIgnore]
        [XmlIgnore]
        public string this[string name, string def]
        {
            get { return this.GetNamedValue(name, def); }
            set { this.SetNamedValue(name, value); }
        }

        public List<string> GetNames()
        {
            if (Values == null) return null;
            return Values.Select(i => i.Name).ToList();
        }
        public List<string> GetValues()
        {
            if (Values == null) return null;
            return Values.Select(i => i.Value).ToList();
        }
        public NameValueItem GetItem(string valName, bool caseInsensitive = true)
        {
            if (this.Values == null) return null;

            NameValueItem ret = null;
            // Lowercasing both sides with ToLower makes the match depend on the current culture.
            if (caseInsensitive) valName = valName.ToLower();

            if (caseInsensitive)
            {
                ret = this.Values.FirstOrDefault(i => i.Name.ToLower() == valName);
            }
            else
            {
                ret = this.Values.FirstOrDefault(i => i.Name == valName);
            }


            return ret;
        }
        public string GetNamedValue(string valName, string defIfMissing = null, bool caseInsensitive = true)
        {
            if (this.Values == null) return defIfMissing;

            NameValueItem item = this.GetItem(valName, caseInsensitive);
            if (item != null)
            {
                return item.Value;
            }
            else
            {
                return defIfMissing;
            }

        }
        public void SetNamedValue(string valName, string newValue, bool caseInsensitive = true)
        {
            // The list is created on the first write, so writing to an empty item works. A
            // duplicate name updates the first match: setting "Color" when "color" exists changes
            // that pair and adds nothing.
            if (this.Values == null) this.Values = new List<NameValueItem>();

            NameValueItem item = this.GetItem(valName, caseInsensitive);
            if (item != null)
            {
                item.Value = newValue;
            }
            else
            {
                this.Values.Add(new NameValueItem(valName, newValue));
            }

        }


    }
}
