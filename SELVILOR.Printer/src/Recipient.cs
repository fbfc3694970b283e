/*
 * Pairs a fax number with a display name and adds helpers that project a recipient list onto its
 * numbers or its names, keeping list order.
 */
using System.Collections.Generic;
using System.Linq;

namespace SELVILOR.Printer
{
    public class Recipient
    {
        public string Name { get; set; } = "";
        public string Fax { get; set; } = "";

        public Recipient()
        {
        }
        public Recipient(string name, string fax)
        {
            Name = name;
            Fax = fax;
        }

        /// <summary>
        /// E.g. Fax "0123" and Name "Sales" give "0123 (Sales)".
        /// </summary>
        public override string ToString()
        {
            return this.Fax + " (" + this.Name + ")";
        }
    }
    public static class RecipientExtensions
    {
        public static List<string> ToFaxNumberList(this List<Recipient> recipients)
        {
            return recipients.Select(i => i.Fax).ToList();
        }
        public static List<string> ToNameList(this List<Recipient> recipients)
        {
            return recipients.Select(i => i.Name).ToList();
        }
    }
}
