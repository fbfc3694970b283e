/*
 * Read-only view over name/value pairs for the current billing period: start and end dates, fax
 * line count and page count. Each property looks up its entry through GetItem and parses it.
 * Missing or unparsable dates give null, and missing or unparsable counts give 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// Used for billing 3.0 `GetCurrentPeriodBillingDetails` API. We must know how many lines the customer has, and how many in/out pages they've used that month
    /// </summary>
    public class CurrentPeriodBillingDetails
    {
        /// <summary>
        /// Stays null when built with the parameterless constructor, so every property then returns
        /// its empty value.
        /// </summary>
        private List<NameValueItem> _values = null;

        public DateTime? CurrentBillingPeriodStart
        {
            get
            {
                var startDateItem = GetItem("CurrentBillingPeriodStart");
                if (!string.IsNullOrEmpty(startDateItem?.Value)
                    && DateTime.TryParse(startDateItem.Value, out DateTime startDate))
                {
                    return startDate;
                }
                return null;
            }
        }

        public DateTime? CurrentBillingPeriodEnd
        {
            get
            {
                var endDateItem = GetItem("CurrentBillingPeriodEnd");
                if (!string.IsNullOrEmpty(endDateItem?.Value)
                    && DateTime.TryParse(endDateItem.Value, out DateTime endDate))
                {
                    return endDate;
                }
                return null;
            }
        }
        /// <summary>
        /// Reads the entry named "FaxLines", so "12" gives 12 while "" or "twelve" gives 0.
        /// </summary>
        public int FaxLineCount
        {
            get
            {
                var item = GetItem("FaxLines");
                if (!string.IsNullOrEmpty(item?.Value)
                    && int.TryParse(item.Value, out int count))
                {
                    return count;
                }
                return 0;
            }
        }
        /// <summary>
        /// Reads the entry named "Pages" and uses the same zero fallback as FaxLineCount.
        /// </summary>
        public int PageCount
        {
            get
            {
                var item = GetItem("Pages");
                if (!string.IsNullOrEmpty(item?.Value)
                    && int.TryParse(item.Value, out int count))
                {
                    return count;
                }
                return 0;
            }
        }

        public CurrentPeriodBillingDetails()
        {

        }
        public CurrentPeriodBillingDetails(List<NameValueItem> items)
        {
            _values = items;
        }

        /// <summary>
        /// Matches names case-insensitively. An entry with a null Name is skipped without throwing,
        /// and a null list yields null.
        /// </summary>
        private NameValueItem GetItem(string name)
        {
            var item = _values?.FirstOrDefault(i => i.Name?.ToLower() == name.ToLower());
            return item;
        }
    }
}
