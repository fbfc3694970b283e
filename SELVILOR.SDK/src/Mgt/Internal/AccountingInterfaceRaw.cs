using Newtonsoft.Json;
using SuperCommon;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// Accounting interface for raw JSON requests
    /// </summary>
    public static class AccountingInterfaceRaw
    {
        /// <summary>
        /// REST API Url
        /// </summary>
        public static string RestUrlTemplate { get; set; }

        /// <summary>
        /// HTTP call timeout in seconds
        /// </summary>
        public static int HttpRequestTimeoutSecs;

        /// <summary>
        /// Calling application type.
        /// </summary>
        public static AppType AppType { get; set; } = default(AppType);

        /// <summary>
        /// The default timeout is 1100 seconds, just over 18 minutes. It is set here and not in the
        /// field declaration, and any caller can overwrite it before making calls.
        /// </summary>
        static AccountingInterfaceRaw()
        {
            HttpRequestTimeoutSecs = 1100;
        }


        /// <summary>
        /// remoteIpAddress is accepted but never forwarded, so it has no effect on the request.
        /// </summary>
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false, Guid? accountId = null, string remoteIpAddress = null)
        {
            // Wraps the login pair in a Credential and sends it through the shared overload, so
            // username/password and API-key calls end up building the HTTP component the same way.
            return GetHttp(new Credential(username, password), productId, cookies, accountId);
        }


        /// <summary>
        /// Gets a common HTTP component
        /// </summary>
        /// <param name="apiKey">Account API Key</param>
        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            return GetHttp(new Credential(apiKey), productId, cookies, accountId);
        }

        /// <summary>
        /// Gets a common HTTP component
        /// </summary>
        private static wwHttp GetHttp(Credential cred, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            // The class-level AppType and HttpRequestTimeoutSecs are read on every call. Changing
            // them affects every request built after the change, across all threads, because the
            // class is static.
            return wwHttpApiHelper.GetHttp(cred, productId, cookies, accountId, null, AppType, HttpRequestTimeoutSecs);
        }

        /// <summary>
        /// Turns a transport failure into a JSON body shaped like a service reply, so callers
        /// always get a string to parse. The reply has Success set to false, the error text and a
        /// fixed info string. A non-error reply is returned exactly as the server sent it.
        /// </summary>
        private static string GetResponseStr(wwHttp http, string url)
        {
            var str = http.GetUrl(url);
            if (http.Error)
                str = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);

            return str;
        }

        /// <summary>
        /// Create an invoice for the given document and make a payment for it.
        /// </summary>
        public static string CreateInvoiceAndMakePayment(IEnumerable<AccountingDocument> invoices, string username, string password, PmtCardItem pmtCard = null, decimal paymentAmount = 0, decimal tempAmount = 0, Guid? accountId = null)
        {
            string action = "Accounting_CreateInvoiceAndMakePayment";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // The card is serialized to JSON and posted whole under "PmtCard". It is sent only
            // when a card is supplied.
            if (pmtCard != null)
                http.AddPostKey("PmtCard", JSONSerializerHelper.SerializeToString(pmtCard));

            List<string> idsList = new List<string>();
            // Invoices with a null Id are skipped, so an enumeration made only of such documents
            // sends an empty Ids list. A null invoices argument throws before the request is sent.
            foreach (var invoice in invoices)
            {
                if (invoice.Id == null)
                    continue;

                idsList.Add(invoice.Id);
            }

            wwHttpHelper.AddParameterList(http, idsList, "Ids");

            // The amounts are formatted with the invariant culture, so 12.50 is sent as "12.50"
            // whatever the machine's culture. The default of 0 is sent as "0".
            var parms = new List<NameValueItem>() {
                new NameValueItem{ Name = "paymentAmount", Value = paymentAmount.ToString(CultureInfo.InvariantCulture) },
                new NameValueItem{ Name = "tempAmount", Value = tempAmount.ToString(CultureInfo.InvariantCulture) }
            };

            wwHttpHelper.AddParameterList(http, parms, "MethodParams");
            // RestUrlTemplate must contain a {0} placeholder, which receives the action name. If
            // the template is null, string.Format throws ArgumentNullException before any request
            // is made.
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets whether this account is a custom
        /// </summary>
        /// <param name="username">Admin Login ID</param>
        /// <param name="password">Admin Password</param>
        /// <param name="accountId">The customer's account ID</param>
        public static string IsCustom(string username, string password, Guid accountId)
        {
            string action = "Accounting_IsCustom";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets a list of all charges for a user's name.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="productAlias"></param>
        public static string GetCharges20(string username, string password, string productAlias)
        {
            string action = "Accounting_GetCharges20";

            wwHttp http = GetHttp(username, password);
            // The dictionary holds a single entry. It is flattened into a NameValueItem list
            // because AddParameterList takes a list of name/value items.
            var parms = new Dictionary<string, string>();
            parms.Add("ProductAlias", productAlias);

            List<NameValueItem> mparms = new List<NameValueItem>();
            foreach (KeyValuePair<string, string> kv in parms)
            {
                mparms.Add(new NameValueItem { Name = kv.Key, Value = kv.Value });
            }
            wwHttpHelper.AddParameterList(http, mparms, "MethodParams");

            return GetResponseStr(http, string.Format(RestUrlTemplate, action));
        }

        /// <summary>
        /// Turns on Accept International ($.10/day) for the given account. If the account has no payment method on file any card validation will fail and return null.
        /// </summary>
        /// <param name="username">adminUsername The main username for the account, not a fax user. E.g. 555-555-1234, or E.g. team@company.example</param>
        /// <param name="password">password This is not the password to the fax user, but to the main account from which fax users are created from.</param>
        /// <param name="accountId">Account ID</param>
        /// <param name="productId">Product ID</param>
        public static string EnableAI(string username, string password, Guid accountId, Guid? productId = null)
        {
            string action = "Accounting_EnableAI";
            wwHttp http = GetHttp(username, password, productId, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Sets the international outbound routing zone for a given account and determines both the rate and which gateway will handle the transmission.
        /// </summary>
        /// <param name="username">adminUsername The main username for the account, usually an email, not a fax user. E.g. team@company.example</param> 
        /// <param name="password">password This is not the password to the fax user, but to the main account from which fax users are created from.</param>
        /// <param name="accountId">The Guid accountId for the account which is requesting to be changed to this zone.</param>
        /// <param name="zone">The zone to set, e.g. Canada. Subject to service defined validation rules and successful payment for new charges.</param>
        public static string SetInternationalZone(string username, string password, Guid accountId, InternationalZone zone)
        {
            string action = "Accounting_SetInternationalZone";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // The enum name, for example "Canada", is sent and not its numeric value. Renaming an
            // InternationalZone member changes what the server receives.
            var parms = new List<NameValueItem>() {
                new NameValueItem{ Name = "Zone", Value = zone.ToString() }
            };

            wwHttpHelper.AddParameterList(http, parms, "MethodParams");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string SetPlan(string username, string password, Guid accountId, PlanWithPricingItem plan)
        {
            string action = "Accounting_SetPlan";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // The whole plan, pricing included, is sent as one JSON field. The server gets
            // whatever the serializer produces from the current PlanWithPricingItem shape.
            http.AddPostKey("PlanInfo", JSONSerializerHelper.SerializeToString(plan));
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets cards on file for this account.
        /// </summary>
        /// <param name="username">Admin Login ID</param>
        /// <param name="password">Admin Password</param>
        public static string GetCreditCards(string username, string password, Guid? accountId = null)
        {
            string action = "Accounting_GetCreditCards";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Adds a new payment card for this admin.
        /// </summary>
        /// <param name="username">Admin Login ID</param>
        /// <param name="password">Admin Password</param>
        /// <param name="card">The details of the card to charge.</param>
        public static string SetCreditCard(string username, string password, PmtCardItem card, Guid? accountId = null)
        {
            string action = "Accounting_SetCreditCard";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            http.AddPostKey("PmtCard", JSONSerializerHelper.SerializeToString(card));
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        ///  <summary>
        /// Sets the default card to charge from this account for the given user.
        /// 
        /// Throws exceptions if the account, user or card don't exist.
        /// </summary>
        ///  <param name="username">Admin Login ID</param>
        ///  <param name="password">Admin Password</param>
        /// <param name="cardId">The unique id of the card to set as default.</param>
        public static string SetDefaultCreditCard(string username, string password, Guid cardId, Guid? accountId = null)
        {
            string action = "Accounting_SetDefaultCreditCard";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // A single card id is still sent through the "Ids" list parameter, so it goes out in
            // the same list format that the invoice ids use.
            wwHttpHelper.AddParameterList(http, new List<Guid> { cardId }, "Ids");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets the default card for a given authorized admin user
        /// </summary>
        ///  <param name="username">Admin Login ID</param>
        ///  <param name="password">Admin Password</param>
        public static string GetDefaultCreditCard(string username, string password, Guid? accountId = null)
        {
            string action = "Accounting_GetDefaultCreditCard";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Deletes a card.
        /// </summary>
        /// <param name="username">Admin Login ID</param>
        /// <param name="password">Admin Password</param>
        /// <param name="cardId">The search ID of the card to delete.</param>
        public static string DeleteCreditCard(string username, string password, Guid cardId, Guid? accountId = null)
        {
            string action = "Accounting_DeleteCreditCard";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // Same one-element "Ids" list as in SetDefaultCreditCard.
            wwHttpHelper.AddParameterList(http, new List<Guid> { cardId }, "Ids");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Calls the accounting component running a series payment methods given an order.
        /// </summary>
        /// <param name="username">Admin username</param>
        /// <param name="password">Admin password</param>
        /// <param name="invoices"></param>
        /// <param name="paymentCard"></param>
        /// <param name="paymentAmount">Amount left to be paid. This is used when someone wants to make a partial payment of an invoice.
        /// If there is no entry all the invoices will be atttempt to be paid.</param>
        public static string MakePayment(
                                    string username,
                                    string password,
                                    IEnumerable<AccountingDocument> invoices,
                                    PmtCardItem paymentCard = null,
                                    decimal paymentAmount = 0,
                                    Guid? accountId = null)
        {
            string action = "Accounting_MakePayment";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // The card is only posted when one is given. With no card, the request carries just
            // the invoice ids and the amount.
            if (paymentCard != null)
                http.AddPostKey("PmtCard", JSONSerializerHelper.SerializeToString(paymentCard));

            List<string> idsList = new List<string>();
            // Unlike CreateInvoiceAndMakePayment, this loop does not filter null Ids, so a null Id
            // is added to the list as-is.
            foreach (var invoice in invoices)
                idsList.Add(invoice.Id);

            wwHttpHelper.AddParameterList(http, idsList, "Ids");

            // paymentAmount of 0 is still sent as "0". The summary says that leaving it out tries
            // to pay all the invoices; what the server does with "0" is up to the server.
            var parms = new List<NameValueItem>() {
                new NameValueItem{ Name = "paymentAmount", Value = paymentAmount.ToString(CultureInfo.InvariantCulture) }
            };

            wwHttpHelper.AddParameterList(http, parms, "MethodParams");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// General search method for several types of entities.
        /// Passing null or 0 to the search params will return all of the results of dataType unsorted
        /// </summary>
        /// <param name="username">$ Admin Login ID</param>
        /// <param name="password">***** Admin Password</param>
        /// <param name="documentType">One of the DocumentTypes which are all in the attached doc. </param>
        public static string GetDocuments(string username, string password, DocumentType documentType, Guid? accountId = null)
        {
            string action = "Accounting_GetDocuments";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // DocumentType is sent twice: as a method parameter and as a plain post key. Both
            // carry the enum name.
            var parms = new List<NameValueItem>() { new NameValueItem("DocumentType", documentType.ToString()) };
            wwHttpHelper.AddParameterList(http, parms, "MethodParams");
            http.AddPostKey("DocumentType", documentType.ToString());
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string GetOpenInvoicesZip(string username, string password, Guid? accountId = null)
        {
            string action = "Accounting_GetOpenInvoicesZip";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets the current standing for the account - used to determine restrictions on transmissions logs and other details. This consolidates several API calls and applies your severity and error mechanisms to one call so calling this should be fine every so often as opposed to calling underlying API methods.
        /// See AccountStanding and StandingItem classes in the docs.
        /// </summary>
        /// <param name="username">$ Admin Login ID</param>
        /// <param name="password">***** Admin Password</param>
        public static string GetStanding(string username, string password, Guid? accountId = null)
        {
            string action = "Accounting_GetStanding";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Sets an account option.
        /// </summary>
        /// <param name="username">$ Admin Login ID</param>
        /// <param name="password">***** Admin Password</param>
        /// <param name="optionName">Option name</param>
        /// <param name="optionValue">Option value</param>
        public static string SetOption(string username, string password, string optionName, string optionValue, Guid? accountId = null)
        {
            string action = "Accounting_SetOptions";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // The option name itself becomes the parameter name, so only one option is set per
            // call. The action is the plural "Accounting_SetOptions".
            var parms = new List<NameValueItem>() {
                new NameValueItem{ Name = optionName, Value = optionValue }
            };

            wwHttpHelper.AddParameterList(http, parms, "MethodParams");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Gets the billing display for the account.
        /// </summary>
        public static string ShowBilling(string username, string password, Guid? accountId = null)
        {
            string action = "Accounting_ShowBilling";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        #region Billing 2.0

        /// <summary>
        /// Creates a ledger charge for the account.
        /// </summary>
        /// <param name="cred"></param>
        /// <param name="accountId"></param>
        /// <param name="planId"></param>
        /// <param name="type"> Its TAG is passed as the product alias i.e FAXING, TEXT, BROADCAST, NUMBERS </param>
        /// <param name="charge"></param>
        /// <remarks>
        /// tp is time period info. Example is HourTime period, if a plan has 60 free minutes we need to make sure we don't charge against these. It does this by checking usage in all free time periods on the active plan. tp is used to determine the relevant free period. The field is optional and does not impact anything unless you have a special time period using CreateUpdateTimePeriod Method.
        /// </remarks>
        public static string CreateAccountCharge(Credential cred, Guid accountId, Guid? planId, ProductType type, Billing20Charge charge, TimePeriod tp = null)
        {
            string action = "Accounting_CreateLedgerCharge";
            wwHttp http = GetHttp(cred, accountId: accountId);
            // PlanId is posted only when it has a value. With no planId the field is left out
            // entirely and is not sent empty.
            if (planId.HasValue)
                http.AddPostKey("PlanId", planId.Value.ToString());

            http.AddPostKey("ChargeTemplate", JSONSerializerHelper.SerializeToString(charge));
            var mparms = new List<NameValueItem>();
            // The product alias is the Tag of the ProductType's display-name attribute, not the
            // enum name. A member without that attribute would fail here, before the request is
            // sent.
            mparms.Add(new NameValueItem { Name = "ProductAlias", Value = type.GetDisplayNameAttribute().Tag });
            // TimePeriod is added only when tp is given, and only its PeriodName is sent.
            if (tp != null)
                mparms.Add(new NameValueItem { Name = "TimePeriod", Value = tp.PeriodName });

            wwHttpHelper.AddParameterList(http, mparms, "MethodParams");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string GetPlanInfo(Credential cred, Guid accountId, Guid? planId)
        {
            string action = "Accounting_GetPlanInfo";
            wwHttp http = GetHttp(cred, accountId: accountId);
            // As in CreateAccountCharge, PlanId is posted only when it has a value.
            if (planId.HasValue)
                http.AddPostKey("PlanId", planId.Value.ToString());

            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string CreateNewNumberChargeAndNumbers(string username, string password, Guid accountId, Guid planId, int quantity, decimal unitPrice, List<string> phoneNumber, string emailAddress)
        {
            string action = "Accounting_CreateNewNumberChargeAndNumbers";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            // Unlike CreateAccountCharge, this call always posts PlanId, because planId here is
            // not nullable.
            http.AddPostKey("FeedbackEmail", emailAddress);
            http.AddPostKey("PlanId", planId.ToString());
            // Quantity and UnitPrice are sent as separate values. The total is not computed here.
            // UnitPrice is formatted with the invariant culture.
            http.AddPostKey("Quantity", quantity.ToString());
            http.AddPostKey("UnitPrice", unitPrice.ToString(CultureInfo.InvariantCulture));
            // Each phone number goes into the "Numbers" list. A null list is passed to
            // AddParameterList as-is.
            wwHttpHelper.AddParameterList(http, phoneNumber, "Numbers");
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string CreatePortingCharge(string username, string password, Guid accountId, Guid planId, int quantity, decimal unitPrice)
        {
            string action = "Accounting_CreatePortingCharge";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            http.AddPostKey("PlanId", planId.ToString());
            http.AddPostKey("Quantity", quantity.ToString());
            http.AddPostKey("UnitPrice", unitPrice.ToString(CultureInfo.InvariantCulture));
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        /// <summary>
        /// Same request as the username/password overload. Only the credential differs: an API key
        /// wrapped in a Credential.
        /// </summary>
        public static string CreatePortingCharge(string apiKey, Guid accountId, Guid planId, int quantity, decimal unitPrice)
        {
            string action = "Accounting_CreatePortingCharge";
            wwHttp http = GetHttp(apiKey, accountId: accountId);
            http.AddPostKey("PlanId", planId.ToString());
            http.AddPostKey("Quantity", quantity.ToString());
            http.AddPostKey("UnitPrice", unitPrice.ToString(CultureInfo.InvariantCulture));
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string GetCatalogueForPlan(string username, string password, Guid accountId, Guid planId)
        {
            string action = "Accounting_GetCatalogueForPlan";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            http.AddPostKey("PlanId", planId.ToString());
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        public static string GetCurrentMonthBillingDetails(string username, string password, Guid accountId, Guid planId)
        {
            // The action name drops the "Get" prefix that the method name has.
            string action = "Accounting_CurrentMonthBillingDetails";
            wwHttp http = GetHttp(username, password, accountId: accountId);
            http.AddPostKey("PlanId", planId.ToString());
            string url = string.Format(RestUrlTemplate, action);
            return GetResponseStr(http, url);
        }

        #endregion Billing 2.0
    }
}
