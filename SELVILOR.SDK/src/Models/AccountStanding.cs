using System;
using System.Collections.Generic;
using System.Linq;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// Typed view over a list of name/value pairs. Lookups match names case-insensitively, and the
    /// first match wins if a name appears twice.
    /// </summary>
    public class AccountStanding
    {


        private List<SELVILOR.SDK.Models.Internal.NameValueItem> _values = null;

        public AccountStanding()
        {

        }
        /// <summary>
        /// The list is kept by reference, so setters change the caller's list too.
        /// </summary>
        public AccountStanding(List<SELVILOR.SDK.Models.Internal.NameValueItem> values)
        {
            _values = values;
        }

        public Guid AccountId
        {
            get { return get_Guid("AccountId"); }
            set { set_Value("AccountId", value.ToString()); }
        }

        public string AccountName
        {
            get { return get_String("AccountName"); }
            // The setter calls value.ToString(), so assigning null throws before anything is
            // stored.
            set { set_Value("AccountName", value.ToString()); }
        }
        public string AccountNumber
        {
            get { return get_String("AccountNumber"); }
            set { set_Value("AccountNumber", value.ToString()); }
        }
        public LedgerAutomationOption LedgerAutomationOption
        {
            get
            {
                // Unknown, empty or missing text falls back to None instead of throwing.
                try { return (LedgerAutomationOption)Enum.Parse(typeof(LedgerAutomationOption), get_String("LedgerAutomationOption"), true); }
                catch { return LedgerAutomationOption.None; }
            }
            set { set_Value("LedgerAutomationOption", value.ToString()); }
        }
        public string PaymentTerm
        {
            get { return get_String("PaymentTerm"); }
            set { set_Value("PaymentTerm", value.ToString()); }
        }

        public decimal CreditLimit
        {
            get { return get_Decimal("CreditLimit"); }
            // Stored rounded to two places, so 12.345 is saved as "12.35" and reads back as 12.35.
            set { set_Value("CreditLimit", value.ToString("#0.00")); }
        }
        public decimal UnBilledJobCost
        {
            get { return get_Decimal("UnBilledJobCost"); }
            set { set_Value("UnBilledJobCost", value.ToString("#0.00")); }
        }
        public decimal Standing_Total
        {
            get { return get_Decimal("Standing_Total"); }
            set { set_Value("Standing_Total", value.ToString("#0.00")); }
        }
        public decimal Standing_Current
        {
            get { return get_Decimal("Standing_Current"); }
            set { set_Value("Standing_Current", value.ToString("#0.00")); }
        }
        public decimal Standing_OneToThirty
        {
            get { return get_Decimal("Standing_OneToThirty"); }
            set { set_Value("Standing_OneToThirty", value.ToString("#0.00")); }
        }
        public decimal Standing_ThirtyToSixty
        {
            get { return get_Decimal("Standing_ThirtyToSixty"); }
            set { set_Value("Standing_ThirtyToSixty", value.ToString("#0.00")); }
        }
        public decimal Standing_SixtyToNinety
        {
            get { return get_Decimal("Standing_SixtyToNinety"); }
            set { set_Value("Standing_SixtyToNinety", value.ToString("#0.00")); }
        }
        public decimal Standing_OverNinety
        {
            get { return get_Decimal("Standing_OverNinety"); }
            set { set_Value("Standing_OverNinety", value.ToString("#0.00")); }
        }
        /// <summary>
        /// Read-only. Null means the entry is missing, empty or not an integer, so it is distinct
        /// from a real balance of 0.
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
        /// <summary>
        /// Read-only. Null when the entry is missing or is not a parseable date, so callers must
        /// handle the absent case.
        /// </summary>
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
        /// A missing or malformed value yields Guid.Empty rather than an exception.
        /// </summary>
        private Guid get_Guid(string name)
        {
            try { return new Guid(_values?.FirstOrDefault(i => i.Name.ToLower() == name.ToLower())?.Value); }
            catch { return Guid.Empty; }
        }
        /// <summary>
        /// A missing entry or a null list returns an empty string. A present entry whose value is
        /// null returns null.
        /// </summary>
        private string get_String(string name)
        {
            try { return _values.FirstOrDefault(i => i.Name.ToLower() == name.ToLower()).Value; }
            catch { return ""; }
        }
        /// <summary>
        /// A missing or unparseable value reads as zero, so a missing amount can't be told apart
        /// from an actual 0.00.
        /// </summary>
        private decimal get_Decimal(string name)
        {
            try { return decimal.Parse(_values?.FirstOrDefault(i => i.Name.ToLower() == name.ToLower())?.Value); }
            catch { return decimal.Zero; }
        }
        /// <summary>
        /// Updates the first entry with a matching name. If none exists, the list is created when
        /// null and a new pair is appended.
        /// </summary>
        private void set_Value(string name, string val)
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
