/*
 * Serializable shapes for reseller reporting. They cover a per-account summary with line count and
 * monthly page totals, a dated in/out page count, and a reseller roll-up of accounts with current
 * and previous month volume series.
 */
using System;
using System.Collections.Generic;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class AccountSummaryLight
    {
        public Guid AccountId { get; set; }
        public string Name { get; set; }
        public int FaxLineCount { get; set; }
        public DateTime? ContractExpiration { get; set; }
        public decimal? LastBillingAmount { get; set; }
        public int CurrentMonthInPages { get; set; }
        public int CurrentMonthOutPages { get; set; }
        public int CurrentMonthPages { get; set; }
        public int PreviousMonthInPages { get; set; }
        public int PreviousMonthOutPages { get; set; }
        public int PreviousMonthPages { get; set; }
    }

    /// <summary>
    /// An in/out page count tied to a date; ResellerSummary keeps lists of these for the current
    /// and previous month.
    /// </summary>
    [Serializable]
    public class FaxPageVolume
    {
        public int In;
        public int Out;
        public DateTime Date;
    }

    /// <summary>
    /// No collection is initialized, so Accounts and both volume lists are null until assigned.
    /// </summary>
    [Serializable]
    public class ResellerSummary
    {
        public List<AccountSummaryLight> Accounts { get; set; }
        public decimal? LastBillingAmount { get; set; }
        public List<FaxPageVolume> CurrentMonthVolume { get; set; }
        public List<FaxPageVolume> PreviousMonthVolume { get; set; }
        public int PreviousMonthInPages { get; set; }
        public int PreviousMonthOutPages { get; set; }
        public int PreviousMonthPages { get; set; }
        public int CurrentMonthInPages { get; set; }
        public int CurrentMonthOutPages { get; set; }
        public int CurrentMonthPages { get; set; }
    }
}
