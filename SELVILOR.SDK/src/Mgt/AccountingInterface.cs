/*
 * Exposes accounting operations (plans, credit cards, payments, charges, documents and account
 * standing) as static calls that return typed ApiResult values. Most methods forward their
 * arguments to the matching AccountingInterfaceRaw method and hand the raw reply to ProcessResults
 * or ProcessResultList. A few convert model objects to item objects before the call, or build
 * model objects from the reply afterwards. The URL template and AppType live on the raw class, so
 * every call in the process shares them. GetDocuments, GetStanding and the single-plan GetPlanInfo
 * add their own logic on top of the raw calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Helpers;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using wf_accts = SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Mgt
{
    /// <summary>
    /// Thin typed layer over AccountingInterfaceRaw: each call forwards to the raw method and
    /// converts its reply into an ApiResult through ProcessResults or ProcessResultList.
    /// </summary>
    public static class AccountingInterface
    {
        /// <summary>
        /// Shared with AccountingInterfaceRaw, so setting it here changes the URL template used by
        /// every raw call in the process.
        /// </summary>
        public static string RestUrlTemplate
        {
            get { return AccountingInterfaceRaw.RestUrlTemplate; }
            set { AccountingInterfaceRaw.RestUrlTemplate = value; }
        }
        /// <summary>
        /// Stored on AccountingInterfaceRaw, so the value is process-wide rather than per call.
        /// </summary>
        public static wf_accts.AppType AppType
        {
            get { return AccountingInterfaceRaw.AppType; }
            set { AccountingInterfaceRaw.AppType = value; }
        }

        /// <summary>
        /// The credentials and account id go to the raw call unchanged, and the reply is read as a
        /// plain bool result.
        /// </summary>
        public static wf_accts.ApiResult<bool> IsCustom(string username, string password, Guid accountId)
        {
            var ret = AccountingInterfaceRaw.IsCustom(username, password, accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> EnableAI(string username, string password, Guid accountId, Guid? productId = null)
        {
            var ret = AccountingInterfaceRaw.EnableAI(username, password, accountId, productId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> SetPlan(string username, string password, Guid accountId, wf_accts.PlanWithPricing plan)
        {
            // The raw layer takes the item form of a plan, so the model is converted with
            // ToPlanWithPricingItem before sending.
            var ret = AccountingInterfaceRaw.SetPlan(username, password, accountId, plan.ToPlanWithPricingItem());
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> SetInternationalZone(string username, string password, Guid accountId, wf_accts.InternationalZone zone)
        {
            // Unlike SetPlan, the zone model is passed through without any item conversion.
            var ret = AccountingInterfaceRaw.SetInternationalZone(username, password, accountId, zone);
            return ret.ProcessResults<bool>();
        }

        /// <summary>
        /// Charges are looked up by product alias, and this call takes no account id.
        /// </summary>
        public static wf_accts.ApiResult<List<wf_accts.Billing20Charge>> GetCharges20(string username, string password, string productAlias)
        {
            var ret = AccountingInterfaceRaw.GetCharges20(username, password, productAlias);
            return ret.ProcessResults<List<wf_accts.Billing20Charge>>();
        }

        public static wf_accts.ApiResult<List<wf_accts.PmtCard>> GetCreditCards(string username, string password, Guid? accountId = null)
        {
            // A null accountId is forwarded as null; this method does not substitute a default.
            var ret = AccountingInterfaceRaw.GetCreditCards(username, password, accountId);
            return ret.ProcessResults<List<wf_accts.PmtCard>>();
        }

        public static wf_accts.ApiResult<bool> SetCreditCard(string username, string password, wf_accts.PmtCard card, Guid? accountId = null)
        {
            // Converts the model card to a PmtCardItem and delegates to the item overload, so both
            // overloads share one raw call.
            return  SetCreditCard(username, password, card.ToPmtCardItem(), accountId);
        }

        public static wf_accts.ApiResult<bool> SetCreditCard(string username, string password, PmtCardItem card, Guid?accountId = null)
        {
            var ret = AccountingInterfaceRaw.SetCreditCard(username, password, card, accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> SetDefaultCreditCard(string username, string password, Guid Id, Guid? accountId = null)
        {
            // Id names the card to become the default, and accountId is forwarded as given,
            // including null.
            var ret = AccountingInterfaceRaw.SetDefaultCreditCard(username, password, Id, accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<wf_accts.PmtCard> GetDefaultCreditCard(string username, string password, Guid? accountId = null)
        {
            var ret = AccountingInterfaceRaw.GetDefaultCreditCard(username, password, accountId);
            return ret.ProcessResults<wf_accts.PmtCard>();
        }

        public static wf_accts.ApiResult<bool> DeleteCreditCard(string username, string password, Guid cardId, Guid? accountId = null)
        {
            var ret = AccountingInterfaceRaw.DeleteCreditCard(username, password, cardId, accountId);
            return ret.ProcessResults<bool>();
        }

        /// <summary>
        /// Credentials come after the invoice list here, unlike MakePayment. A null pmtCard stays
        /// null through the ?. conversion, and both amounts default to 0.
        /// </summary>
        public static wf_accts.ApiResult<bool> CreateInvoiceAndMakePayment(IEnumerable<wf_accts.AccountingDocument> invoicesToPay, string username, string password, wf_accts.PmtCard pmtCard = null, decimal paymentAmount = 0, decimal tempAmount = 0, Guid? accountId = null)
        {
            // paymentAmount and tempAmount reach the raw call exactly as given; no arithmetic is
            // done on them here.
            var ret = AccountingInterfaceRaw.CreateInvoiceAndMakePayment(invoicesToPay, username, password, pmtCard?.ToPmtCardItem(), paymentAmount, tempAmount, accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> MakePayment(string username, string password, IEnumerable<wf_accts.AccountingDocument> invoicesToPay, wf_accts.PmtCard pmtCard = null, decimal paymentAmount = 0.0m, Guid? accountId = null)
        {
            // Same conversion as CreateInvoiceAndMakePayment, but there is no tempAmount.
            var ret = AccountingInterfaceRaw.MakePayment(username, password, invoicesToPay, pmtCard?.ToPmtCardItem(), paymentAmount, accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<FileItem> GetOpenInvoicesZip(string username, string password, Guid? accountId = null)
        {
            // The open invoices come back as a single FileItem, not as one item per invoice.
            var ret = AccountingInterfaceRaw.GetOpenInvoicesZip(username, password, accountId);
            return ret.ProcessResults<FileItem>();
        }

        /// <summary>
        /// Issues one raw request per document type and concatenates the results in the order the
        /// types are given. An empty list makes no requests and returns success with an empty list.
        /// </summary>
        public static wf_accts.ApiResult<List<wf_accts.AccountingDocument>> GetDocuments(string username, string password, List<wf_accts.DocumentType> documentTypes, Guid? accountId = null)
        {
            var ret = new wf_accts.ApiResult<List<wf_accts.AccountingDocument>>();
            ret.Success = true;
            // Result is created before the loop and never replaced, so this method never returns a
            // null Result, even on failure.
            ret.Result = new List<wf_accts.AccountingDocument>();
            // Stops at the first failing type. Documents already gathered stay in Result even
            // though Success is false.
            foreach (var documentType in documentTypes)
            {
                // Each document type costs one round trip. With three types where the second
                // fails, two requests are made and the third type is never asked for.
                var raw = AccountingInterfaceRaw.GetDocuments(username, password, documentType, accountId);
                // Each reply is parsed on its own, so one type's failure does not discard the
                // documents already added.
                var processed = raw.ProcessResults<List<wf_accts.AccountingDocument>>();
                if (processed.Success)
                {
                    ret.Result.AddRange(processed.Result);
                }
                else
                {
                    // This Success flag is the only failure marker. The partial Result list is
                    // still returned with it.
                    ret.Success = false;
                    // The service's own error text is replaced here, so only the failing document
                    // type is reported.
                    ret.ErrorString = "Failed to retrieve documents of type " + documentType.ToString();
                    // Leaving the loop here skips every remaining document type.
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// The service returns standing as name/value pairs, which AccountStanding builds from. On
        /// failure the raw error string is passed through and Result is null.
        /// </summary>
        public static wf_accts.ApiResult<wf_accts.AccountStanding> GetStanding(string username, string password, Guid? accountId = null)
        {
            var raw = AccountingInterfaceRaw.GetStanding(username, password, accountId);
            // The reply is parsed as a list of name/value pairs first, not directly as
            // AccountStanding.
            var standing = raw.ProcessResults<List<NameValueItem>>();

            if (standing.Success)
            {
                // AccountStanding builds its fields from those pairs in its constructor.
                var result = new wf_accts.AccountStanding(standing.Result);
                // The error string is set to empty on success, and any InfoString from the raw
                // reply is not carried over.
                return new wf_accts.ApiResult<wf_accts.AccountStanding>(true, "", result);
            }
            else
            {
                return new wf_accts.ApiResult<wf_accts.AccountStanding>(false, standing.ErrorString, null);
            }
        }

        /// <summary>
        /// The value is sent as text via ToString(), so the service receives whatever that type's
        /// ToString produces. A null optionValue throws before any request is made.
        /// </summary>
        public static wf_accts.ApiResult<bool> SetOption(string username, string password, string optionName, object optionValue, Guid? accountId = null)
        {
            // For example, an optionValue of true is sent as the text "True", since that is what
            // bool.ToString returns.
            var ret = AccountingInterfaceRaw.SetOption(username, password, optionName, optionValue.ToString(), accountId);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> ShowBilling(string username, string password, Guid? accountId = null)
        {
            var ret = AccountingInterfaceRaw.ShowBilling(username, password, accountId);
            return ret.ProcessResults<bool>();
        }

        /// <summary>
        /// The username/password and API-key overloads both wrap their arguments in a Credential
        /// and share the Credential overload.
        /// </summary>
        public static wf_accts.ApiResult<bool> CreateAccountCharge(string username, string password, Guid accountId, Guid? planId, wf_accts.ProductType type, wf_accts.Billing20Charge charge, TimePeriod tp = null)
        {
            // Wraps username and password in a Credential, so this overload and the API-key
            // overload reach the raw layer through the same Credential overload.
            return CreateAccountCharge(new Credential(username, password), accountId, planId, type, charge, tp);
        }

        public static wf_accts.ApiResult<bool> CreateAccountCharge(string apiKey, Guid accountId, Guid? planId, wf_accts.ProductType type, wf_accts.Billing20Charge charge, TimePeriod tp = null)
        {
            return CreateAccountCharge(new Credential(apiKey), accountId, planId, type, charge, tp);
        }

        public static wf_accts.ApiResult<bool> CreateAccountCharge(Credential cred, Guid accountId, Guid? planId, wf_accts.ProductType type, wf_accts.Billing20Charge charge, TimePeriod tp = null)
        {
            // planId and tp may both be null and are forwarded unchanged.
            var ret = AccountingInterfaceRaw.CreateAccountCharge(cred, accountId, planId, type, charge, tp);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<List<string>> CreateNewNumberChargeAndNumbers(string username, string password, Guid accountId, Guid planId, int quantity, decimal unitPrice, List<string> phoneNumber, string emailAddress)
        {
            // quantity and the phone number list are passed as separate arguments. Nothing here
            // checks that they agree, and the reply is read as a list of strings.
            var ret = AccountingInterfaceRaw.CreateNewNumberChargeAndNumbers(username, password, accountId, planId, quantity, unitPrice, phoneNumber, emailAddress);
            return ret.ProcessResults<List<string>>();
        }

        public static wf_accts.ApiResult<bool> CreatePortingCharge(string username, string password, Guid accountId, Guid planId, int quantity, decimal unitPrice)
        {
            // Unlike CreateAccountCharge, the porting overloads do not build a Credential. Each
            // one calls its own raw overload directly.
            var ret = AccountingInterfaceRaw.CreatePortingCharge(username, password, accountId, planId, quantity, unitPrice);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<bool> CreatePortingCharge(string apiKey, Guid accountId, Guid planId, int quantity, decimal unitPrice)
        {
            // The API-key form reaches a separate raw overload that takes the key in place of
            // username and password.
            var ret = AccountingInterfaceRaw.CreatePortingCharge(apiKey, accountId, planId, quantity, unitPrice);
            return ret.ProcessResults<bool>();
        }

        public static wf_accts.ApiResult<wf_accts.PlanWithPricing> GetPlanInfo(string username, string password, Guid accountId, Guid planId)
        {
            // Wraps username and password in a Credential and defers to the Credential overload,
            // which does the request and the reduction to one plan.
            return GetPlanInfo(new Credential(username, password), accountId, planId);
        }

        public static wf_accts.ApiResult<wf_accts.PlanWithPricing> GetPlanInfo(string apiKey, Guid accountId, Guid planId)
        {
            return GetPlanInfo(new Credential(apiKey), accountId, planId);
        }

        /// <summary>
        /// Asks for a single plan but reuses the list parsing, then keeps only the first entry. A
        /// successful reply with no plans gives Success true and a null Result.
        /// </summary>
        public static wf_accts.ApiResult<wf_accts.PlanWithPricing> GetPlanInfo(Credential cred, Guid accountId, Guid planId)
        {
            // The raw call gets a concrete planId. The all-plans overload passes null in the same
            // argument.
            var ret = AccountingInterfaceRaw.GetPlanInfo(cred, accountId, planId);
            // Each PlanWithPricingItem in the reply is mapped to the model through ToPlanInfo.
            var result = ret.ProcessResultList<wf_accts.PlanWithPricing, PlanWithPricingItem>(item => item.ToPlanInfo());
            // Failure is converted before the list is touched, so list stays null-safe only
            // through the ?. below.
            if (!result.Success) return result.ToFailureResult<wf_accts.PlanWithPricing>();
            var list = result.Result;
            // If the service returns several plans, only the first is kept. For example, a reply
            // with two plans yields the one listed first.
            var plan = list?.FirstOrDefault();
            // ErrorString and InfoString are copied from the list result, so any service messages
            // on a successful reply are kept.
            return new wf_accts.ApiResult<wf_accts.PlanWithPricing>
            {
                Success = true,
                ErrorString = result.ErrorString,
                InfoString = result.InfoString,
                Result = plan 
            };
        }

        public static wf_accts.ApiResult<List<wf_accts.PlanWithPricing>> GetPlanInfo(string username, string password, Guid accountId)
        {
            // Same Credential wrapping as the single-plan overloads, but this one keeps the whole
            // list.
            return GetPlanInfo(new Credential(username, password), accountId);
        }

        public static wf_accts.ApiResult<List<wf_accts.PlanWithPricing>> GetPlanInfo(string apiKey, Guid accountId)
        {
            return GetPlanInfo(new Credential(apiKey), accountId);
        }

        /// <summary>
        /// Passing null as the plan id asks for every plan on the account.
        /// </summary>
        public static wf_accts.ApiResult<List<wf_accts.PlanWithPricing>> GetPlanInfo(Credential cred, Guid accountId)
        {
            // This is the same raw call as the single-plan overload, so the two differ only in the
            // plan id and in how the list is used.
            var ret = AccountingInterfaceRaw.GetPlanInfo(cred, accountId, null);
            var result = ret.ProcessResultList<wf_accts.PlanWithPricing, PlanWithPricingItem>(item => item.ToPlanInfo());
            // The converted list is returned as is, including whatever ErrorString and InfoString
            // it carries.
            return result;
        }

        public static wf_accts.ApiResult<wf_accts.CataloguePlan> GetCatalogueForPlan(string username, string password, Guid accountId, Guid planId)
        {
            var ret = AccountingInterfaceRaw.GetCatalogueForPlan(username, password, accountId, planId);
            // The two-type ProcessResults form parses a CataloguePlanItem and then builds the
            // model through the CataloguePlan constructor.
            var result = ret.ProcessResults<wf_accts.CataloguePlan, CataloguePlanItem>(item => new wf_accts.CataloguePlan(item));
            return result;
        }

        public static wf_accts.ApiResult<wf_accts.CurrentPeriodBillingDetails> GetCurrentMonthBillingDetails(string username, string password, Guid accountId, Guid planId)
        {
            var ret = AccountingInterfaceRaw.GetCurrentMonthBillingDetails(username, password, accountId, planId);
            // Like GetStanding, the reply is name/value pairs, but here the conversion to
            // CurrentPeriodBillingDetails happens inside ProcessResults through the supplied
            // converter.
            var result = ret.ProcessResults<wf_accts.CurrentPeriodBillingDetails, List<NameValueItem>>(items => new wf_accts.CurrentPeriodBillingDetails(items));
            return result;
        }
    }
}
