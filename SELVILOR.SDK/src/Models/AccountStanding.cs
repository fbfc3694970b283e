/*
 * Wraps a list of name/value string pairs and exposes typed properties over it. Each getter finds
 * its key case-insensitively and parses the text, falling back to a default on any failure. Each
 * setter formats the value and writes it through SetValue. The constructor's list is held by
 * reference, so setters change the caller's list. When no list was given, the first write creates
 * one. The two CreditRegister properties are read-only and return null instead of a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELVILOR.SDK.Models
{
    public class AccountStanding
    {


        /// <summary>
        /// Null until a list is passed in or the first setter runs; every lookup lower-cases both
        /// names before comparing.
        /// </summary>
        private List<SELVILOR.SDK.Models.Internal.NameValueItem> _values = null;

        public AccountStanding()
        {

        }
        public AccountStanding(List<SELVILOR.SDK.Models.Internal.NameValueItem> values)
        {
            _values = values;
        }

        public Guid AccountId
        {
            get { return GetGuid("AccountId"); }
            set { SetValue("AccountId", value.ToString()); }
        }

        public string AccountName
        {
            get { return GetString("AccountName"); }
            set { SetValue("AccountName", value.ToString()); }
        }
        public string AccountNumber
        {
            get { return GetString("AccountNumber"); }
            set { SetValue("AccountNumber", value.ToString()); }
        }
        /// <summary>
        /// Parsing ignores case. A missing entry becomes an empty string from GetString, and an
        /// empty or unknown name makes Enum.Parse throw, so the getter returns
        /// LedgerAutomationOption.None.
        /// </summary>
        public LedgerAutomationOption LedgerAutomationOption
        {
            get
            {
                try { return (LedgerAutomationOption)Enum.Parse(typeof(LedgerAutomationOption), GetString("LedgerAutomationOption"), true); }
                catch { return LedgerAutomationOption.None; }
            }
            set { SetValue("LedgerAutomationOption", value.ToString()); }
        }
        public string PaymentTerm
        {
            get { return GetString("PaymentTerm"); }
            set { SetValue("PaymentTerm", value.ToString()); }
        }

        /// <summary>
        /// The setter writes two decimal places, so 1234.5 is stored as "1234.50". The getter uses
        /// decimal.Parse and yields 0 when the entry is missing or unparsable.
        /// </summary>
        public decimal CreditLimit
        {
            get { return GetDecimal("CreditLimit"); }
            set { SetValue("CreditLimit", value.ToString("#0.00")); }
        }
        public decimal UnBilledJobCost
        {
            get { return GetDecimal("UnBilledJobCost"); }
            set { SetValue("UnBilledJobCost", value.ToString("#0.00")); }
        }
        public decimal Standing_Total
        {
            get { return GetDecimal("Standing_Total"); }
            set { SetValue("Standing_Total", value.ToString("#0.00")); }
        }
        public decimal Standing_Current
        {
            get { return GetDecimal("Standing_Current"); }
            set { SetValue("Standing_Current", value.ToString("#0.00")); }
        }
        public decimal Standing_OneToThirty
        {
            get { return GetDecimal("Standing_OneToThirty"); }
            set { SetValue("Standing_OneToThirty", value.ToString("#0.00")); }
        }
        public decimal Standing_ThirtyToSixty
        {
            get { return GetDecimal("Standing_ThirtyToSixty"); }
            set { SetValue("Standing_ThirtyToSixty", value.ToString("#0.00")); }
        }
        public decimal Standing_SixtyToNinety
        {
            get { return GetDecimal("Standing_SixtyToNinety"); }
            set { SetValue("Standing_SixtyToNinety", value.ToString("#0.00")); }
        }
        public decimal Standing_OverNinety
        {
            get { return GetDecimal("Standing_OverNinety"); }
            set { SetValue("Standing_OverNinety", value.ToString("#0.00")); }
        }
        /// <summary>
        /// Unlike the decimal properties, a missing, empty or non-integer entry gives null instead
        /// of zero, so "no balance" stays distinct from a zero balance.
        /// </summary>
        public int? CreditRegister_Balance
        {
            get
            {
                //see if the balance exists and is valid
                try
                {
                    var item = _values?.FirstOrDefault(x => x.Name.ToLower() == "CreditRegister_Balance".ToLower());
                    if (!string.IsNullOrEmpty(item?.Value))
                    {
                        if (int.TryParse(item.Value, out int v))
                            return v;
                    }
                }
                catch { }

                return null;
            }
        }
        public DateTime? CreditRegister_Expiration
        {
            get
            {
                //see if the expiration exists and is valid
                try
                {
                    var item = _values?.FirstOrDefault(x => x.Name.ToLower() == "CreditRegister_Expiration".ToLower());
                    if (!string.IsNullOrEmpty(item?.Value))
                    {
                        if (DateTime.TryParse(item.Value, out DateTime v))
                            return v;
                    }
                }
                catch { }

                return null;
            }
        }

        /// <summary>
        /// The Guid constructor throws on a null or malformed string, so a missing entry and a bad
        /// value both end as Guid.Empty.
        /// </summary>
        private Guid GetGuid(string name)
        {
            try { return new Guid(_values?.FirstOrDefault(i => i.Name.ToLower() == name.ToLower())?.Value); }
            catch { return Guid.Empty; }
        }
        /// <summary>
        /// A null list or a missing entry throws here and returns an empty string, while an entry
        /// whose Value is null returns null.
        /// </summary>
        private string GetString(string name)
        {
            try { return _values.FirstOrDefault(i => i.Name.ToLower() == name.ToLower()).Value; }
            catch { return ""; }
        }
        private decimal GetDecimal(string name)
        {
            try { return decimal.Parse(_values?.FirstOrDefault(i => i.Name.ToLower() == name.ToLower())?.Value); }
            catch { return decimal.Zero; }
        }
        /// <summary>
        /// Updates the first entry with a matching name. When none exists, or the list is null, the
        /// dereference throws. The catch then creates the list if needed and adds a new entry under
        /// the name as given.
        /// </summary>
        private void SetValue(string name, string val)
        {
            try
            {
                _values.FirstOrDefault(i => i.Name.ToLower() == name.ToLower()).Value = val;
            }
            catch
            {
                if (_values == null) _values = new List<SELVILOR.SDK.Models.Internal.NameValueItem>();
                _values.Add(new SELVILOR.SDK.Models.Internal.NameValueItem(name, val));
            }
        }
    }


}
