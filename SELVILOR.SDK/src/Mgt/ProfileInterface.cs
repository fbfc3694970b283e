/*
 * Static front end to the remote Profile API. Each public method passes credentials and arguments
 * to the matching ProfileInterfaceRaw call and receives the reply as a JSON string. It
 * deserializes that string into an ApiResult envelope and, where needed, maps wire item types such
 * as ContainerItem, ProductItem, GenericItem and name/value lists into SDK model types. Success
 * and ErrorString, and sometimes InfoString, are copied into a fresh ApiResult, and each method
 * picks its own failure payload: an empty list, null, -1 or whatever value the server sent. The
 * endpoint template and application type are stored as static state on ProfileInterfaceRaw, so
 * they are shared process-wide. The internal Parse helpers near the end turn deserialization and
 * mapping exceptions into failed results, while the other methods add no exception handling of
 * their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt
{
    public static class ProfileInterface
    {
        /// <summary>
        /// Forwards to ProfileInterfaceRaw's static property and keeps no copy here, so the setter
        /// changes the value shared by every caller in the process.
        /// </summary>
        public static string RestUrlTemplate
        {
            get
            {
                return ProfileInterfaceRaw.RestUrlTemplate;
            }
            set
            {
                ProfileInterfaceRaw.RestUrlTemplate = value;
            }
        }

        /// <summary>
        /// Same pass-through as RestUrlTemplate: the application type is held only on
        /// ProfileInterfaceRaw.
        /// </summary>
        public static AppType AppType
        {
            get
            {
                return ProfileInterfaceRaw.AppType;
            }
            set
            {
                ProfileInterfaceRaw.AppType = value;
            }
        }

        #region Fax Destinations

        /// <summary>
        /// The reply is read as generic ContainerItem entries, and each one is turned into a
        /// FaxDest by FaxDest.Create, so that factory decides the concrete object. On failure the
        /// caller gets an empty list rather than null and can enumerate it without a null check.
        /// </summary>
        public static ApiResult<List<FaxDest>> GetFaxDestinations(string username, string password, Guid productId)
        {
            string response = ProfileInterfaceRaw.GetFaxDestinations(username, password, productId);

            ApiResult<List<ContainerItem>> destinations = JSONSerializerHelper.Deserialize<ApiResult<List<ContainerItem>>>(response, true);

            ApiResult<List<FaxDest>> result = new ApiResult<List<FaxDest>>();

            if (destinations.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                // On success the list is built from destinations.Result without a null check, so a
                // success reply with no result list throws here.
                result.Result = destinations.Result.Select(i => FaxDest.Create(i)).ToList();
            }
            else
            {
                // The failure branch keeps the server's error text, and Result is an empty list,
                // never null.
                result.Success = false;
                result.ErrorString = destinations.ErrorString;
                result.Result = new List<FaxDest>();
            }

            return result;
        }

        public static ApiResult<List<NumberLookupResult>> LookupNumbers(string username, string password, Guid accountId, List<string> numbers)
        {
            string response = ProfileInterfaceRaw.LookupNumbers(username, password, accountId, numbers);
            // All numbers go out in one request for the given account. The reply is handed
            // straight to Helper.ProcessResults with no further mapping, so the result is whatever
            // that helper produces for a list of NumberLookupResult.
            return Helper.ProcessResults<List<NumberLookupResult>>(response);
        }

        public static ApiResult<bool> SetFaxDestinations(string username, string password, Guid productId, List<FaxDest> receivers)
        {
            // The destinations are flattened to generic items before sending. The server's
            // envelope is returned exactly as deserialized, without the field-by-field copying the
            // getters do.
            string response = ProfileInterfaceRaw.SetFaxDestinations(username, password, productId, receivers.ToGenericItemList());

            return JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);
        }

        #endregion

        #region AllowedSenders

        public static ApiResult<List<AllowedSender>> GetAllowedSenderList(string username, string password, Guid productId)
        {
            // Parsing and mapping go through ParseAllowedSendersResponse, which catches their
            // exceptions and returns a failed result with an empty list.
            string response = ProfileInterfaceRaw.GetAllowedSenderList(username, password, productId);
            return ParseAllowedSendersResponse(response);
        }

        public static ApiResult<bool> SetAllowedSenders(string username, string password, Guid productId, List<AllowedSender> senders)
        {
            // Same sending pattern as SetFaxDestinations: the list is converted to generic items,
            // and the reply is deserialized and returned unchanged.
            string response = ProfileInterfaceRaw.SetAllowedSenders(username, password, productId, senders.ToGenericItemList());

            return JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);
        }

        public static ApiResult<bool> AddAllowedSender(string username, string password, AllowedSender sender)
        {
            // ParseDirectResponse is used here, so a reply that cannot be deserialized, or that
            // deserializes to null, yields Success false with a fixed message instead of an
            // exception.
            string response = ProfileInterfaceRaw.AddAllowedSender(username, password, sender.ToGenericItem());
            return ParseDirectResponse<bool>(response);
        }

        public static ApiResult<bool> DeleteAllowedSender(string username, string password, AllowedSender sender)
        {
            // Same shape as AddAllowedSender: the sender is sent as a generic item, and the
            // boolean outcome comes from the server's envelope.
            string response = ProfileInterfaceRaw.DeleteAllowedSender(username, password, sender.ToGenericItem());
            return ParseDirectResponse<bool>(response);
        }

        public static ApiResult<bool> CheckAllowedSender(string email)
        {
            // This is the only call in this region that takes no credentials; just the e-mail
            // address goes to the raw layer.
            string response = ProfileInterfaceRaw.CheckAllowedSender(email);
            return ParseDirectResponse<bool>(response);
        }

        #endregion

        #region Outbound Callbacks

        /// <summary>
        /// Mirrors GetFaxDestinations, except that each object from FaxDest.Create is cast with
        /// "as" to FaxCallback. An object the factory returns as some other type becomes a null
        /// entry in the list instead of being dropped, so callers iterating the result should
        /// expect nulls.
        /// </summary>
        public static ApiResult<List<FaxCallback>> GetOutboundCompleteCallbacks(string username, string password, Guid productId)
        {
            string response = ProfileInterfaceRaw.GetOutboundCompleteCallbacks(username, password, productId);

            ApiResult<List<ContainerItem>> callbacks = JSONSerializerHelper.Deserialize<ApiResult<List<ContainerItem>>>(response, true);

            ApiResult<List<FaxCallback>> result = new ApiResult<List<FaxCallback>>();

            if (callbacks.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = callbacks.Result.Select(i => FaxDest.Create(i) as FaxCallback).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = callbacks.ErrorString;
                result.Result = new List<FaxCallback>();
            }

            return result;
        }

        public static ApiResult<bool> SetOutboundCompleteCallbacks(string username, string password, Guid productId, List<FaxCallback> callbacks)
        {
            // OfType<FaxDest>() keeps only entries that are FaxDest instances. Null entries, and
            // any FaxCallback that is not also a FaxDest, are left out of the request without
            // notice. The filtered sequence is materialized with ToList() before the generic-item
            // conversion.
            string response = ProfileInterfaceRaw.SetOutboundCompleteCallbacks(username, password, productId, callbacks.OfType<FaxDest>().ToList().ToGenericItemList());

            return JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);
        }

        #endregion

        #region Accounts

        /// <summary>
        /// The account is converted with ToAccountItem and sent, and the reply is rebuilt into a
        /// new ApiResult. Result is the server's own value on both branches, so a failed call still
        /// carries whatever boolean the server sent. Only ErrorString is normalized, to empty on
        /// success, and InfoString is not carried over.
        /// </summary>
        public static ApiResult<bool> SetAccountInfo(string username, string password, AccountInfo acct)
        {
            string response = ProfileInterfaceRaw.SetAccountInfo(username, password, acct.ToAccountItem());
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        #endregion

        #region Products

        /// <summary>
        /// Same rebuild pattern as SetAccountInfo, with the product converted by ToProductItem;
        /// Result is the server's value on both branches.
        /// </summary>
        public static ApiResult<bool> SetProductInfo(string username, string password, Product prod)
        {
            string response = ProfileInterfaceRaw.SetProductInfo(username, password, prod.ToProductItem());
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        /// <summary>
        /// A failure sets Result to -1 instead of the deserialized value, so a failed call cannot
        /// be mistaken for a count of zero. A null accountId is passed through as null, and what is
        /// counted then is decided beyond this method.
        /// </summary>
        public static ApiResult<int> GetProductCount(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetProductCount(username, password, accountId);
            ApiResult<int> result = JSONSerializerHelper.Deserialize<ApiResult<int>>(response, true);

            ApiResult<int> r = new ApiResult<int>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = -1;
            }

            return r;
        }

        /// <summary>
        /// Same as GetProductCount but through the F2E count call, with the same -1 failure value.
        /// </summary>
        public static ApiResult<int> GetF2EProductCount(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetF2EProductCount(username, password, accountId);
            ApiResult<int> result = JSONSerializerHelper.Deserialize<ApiResult<int>>(response, true);

            ApiResult<int> r = new ApiResult<int>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = -1;
            }

            return r;
        }

        /// <summary>
        /// A failure sets Result to null, not to an empty list, so callers must check Success
        /// before enumerating. On success the deserialized list instance is handed back as is.
        /// </summary>
        public static ApiResult<List<Guid>> GetProductIdList(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetProductIdList(username, password, accountId);
            ApiResult<List<Guid>> result = JSONSerializerHelper.Deserialize<ApiResult<List<Guid>>>(response, true);
            
            ApiResult<List<Guid>> r = new ApiResult<List<Guid>>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = null;
            }

            return r;
        }

        /// <summary>
        /// Unlike GetProductIdList, this goes through ParseDirectResponse. Its failure Result is
        /// default(List&lt;Guid&gt;), which is null, and an unparsable reply becomes a failed
        /// result rather than an exception.
        /// </summary>
        public static ApiResult<List<Guid>> GetF2EProductIdList(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetF2EProductIdList(username, password, accountId);
            return ParseDirectResponse<List<Guid>>(response);
        }

        /// <summary>
        /// The id list and optional account go to the raw call, and each returned ProductItem is
        /// wrapped in a Product. A failure yields an empty list.
        /// </summary>
        public static ApiResult<List<Product>> GetProductList(string username, string password, List<Guid> ids, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetProductList(username, password, ids, accountId);

            ApiResult<List<ProductItem>> productItems = JSONSerializerHelper.Deserialize<ApiResult<List<ProductItem>>>(response, true);

            ApiResult<List<Product>> result = new ApiResult<List<Product>>();

            if (productItems.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = productItems.Result.Select(i => new Product(i)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = productItems.ErrorString;
                result.Result = new List<Product>();
            }

            return result;
        }

        /// <summary>
        /// Parsing and mapping are delegated to ParseF2EProductDetailResponse, which returns Result
        /// null on any failure.
        /// </summary>
        public static ApiResult<Product> GetF2EProductDetail(string username, string password, Guid productId)
        {
            string response = ProfileInterfaceRaw.GetF2EProductDetail(username, password, productId);
            return ParseF2EProductDetailResponse(response);
        }

        #endregion

        #region Plans

        /// <summary>
        /// A failure sets Result to null, unlike GetProductList's empty list. On success each
        /// PlanItem becomes a Plan, and a success reply without a list makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public static ApiResult<List<Plan>> GetPlanList(string username, string password)
        {
            string response = ProfileInterfaceRaw.GetPlanList(username, password);

            ApiResult<List<PlanItem>> planItems = JSONSerializerHelper.Deserialize<ApiResult<List<PlanItem>>>(response, true);

            ApiResult<List<Plan>> result = new ApiResult<List<Plan>>();

            if (planItems.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = planItems.Result.Select(i => new Plan(i)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = planItems.ErrorString;
                result.Result = null;
            }

            return result;
        }

        #endregion


        #region FaxCoverPage

        /// <summary>
        /// Obtain fax cover page data
        /// </summary>
        public static ApiResult<List<FaxCoverPage>> GetFaxCoverPagesDescriptions(string username, string password, Guid? accountId = null)
        {
            // Helper.ProcessResults deserializes the descriptions directly into FaxCoverPage
            // objects with no intermediate item type. GetFaxCoverPage and GetFaxCoverPages, by
            // contrast, map from FaxCoverPageItem.
            var results = ProfileInterfaceRaw.GetCoverPagesDescriptions(username, password, accountId);
            ApiResult<List<FaxCoverPage>> coverPages = Helper.ProcessResults<List<FaxCoverPage>>(results);
            return coverPages;
        }

        /// <summary>
        /// The page is read as a FaxCoverPageItem and wrapped in a FaxCoverPage only on success. A
        /// failure keeps the error text and sets Result to null, and InfoString is not carried
        /// over.
        /// </summary>
        public static ApiResult<FaxCoverPage> GetFaxCoverPage(string username, string password, Guid coverPageId)
        {
            var results = ProfileInterfaceRaw.GetCoverPage(username, password, coverPageId);            
            ApiResult<FaxCoverPageItem> coverPage = Helper.ProcessResults<FaxCoverPageItem>(results);

            ApiResult<FaxCoverPage> r = new ApiResult<FaxCoverPage>();

            if (coverPage.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = new FaxCoverPage(coverPage.Result);
            }
            else
            {
                r.Success = false;
                r.ErrorString = coverPage.ErrorString;
                r.Result = null;
            }

            return r;
        }

        public static ApiResult<List<FaxCoverPage>> GetFaxCoverPages(string username, string password, Guid? accountId = null)
        {
            var results = ProfileInterfaceRaw.GetFaxCoverPages(username, password, accountId);
            // Goes through ParseFaxCoverPagesResponse, which catches parse and mapping exceptions
            // and returns Result null on failure.
            return ParseFaxCoverPagesResponse(results);
        }

        /// <summary>
        /// Saves the FaxCoverPage to the server
        /// </summary>
        public static ApiResult<bool> SaveFaxCoverPage(string username, string password, FaxCoverPage cp)
        {
            // The page is converted to its wire item before sending. As in SetAccountInfo, Result
            // on failure is whatever the server sent.
            string response = ProfileInterfaceRaw.SaveFaxCoverPage(username, password, cp.ToFaxCoverPageItem());
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        public static ApiResult<bool> SetDefaultProductCoverPage(string username, string password, Guid productId, Guid cpId)
        {
            // Both overloads send only the product id and a cover page id, and the reply goes
            // unchanged through Helper.ProcessResults.
            string response = ProfileInterfaceRaw.SetDefaultProductCoverPage(username, password, productId, cpId);
            ApiResult<bool> result = Helper.ProcessResults<bool>(response);
            return result;
        }
        public static ApiResult<bool> SetDefaultProductCoverPage(string username, string password, Guid productId, FaxCoverPage cp)
        {
            // Only cp.Id is read and sent, through the same raw call as the Guid overload, so the
            // rest of the page plays no part. A null cp throws NullReferenceException at this
            // line.
            string response = ProfileInterfaceRaw.SetDefaultProductCoverPage(username, password, productId, cp.Id);
            ApiResult<bool> result = Helper.ProcessResults<bool>(response);
            return result;
        }

        /// <summary>
        /// Deletes the FaxCoverPage from the server
        /// </summary>
        public static ApiResult<bool> DeleteFaxCoverPage(string username, string password, FaxCoverPage cp)
        {
            // Unlike SetDefaultProductCoverPage, this sends the whole converted FaxCoverPageItem
            // rather than just the id. The reply is copied the same way as in SaveFaxCoverPage.
            string response = ProfileInterfaceRaw.DeleteFaxCoverPage(username, password, cp.ToFaxCoverPageItem());
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        #endregion

        #region UserSettings

        /// <summary>
        /// Only the product id is sent with the caller's credentials. A failure keeps the server's
        /// Result and error text, and a success clears the error text.
        /// </summary>
        public static ApiResult<bool> SetMyDefaultProduct(string username, string password, Guid productId)
        {
            string response = ProfileInterfaceRaw.SetMyDefaultProduct(username, password, productId);
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        public static ApiResult<bool> SetMyUserSettings(string username, string password, UserSettings settings)
        {
            // The UserSettings object is passed to the raw layer as is, without the wire-item
            // conversion the other setters apply.
            string response = ProfileInterfaceRaw.SetMyUserSettings(username, password, settings);

            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            ApiResult<bool> r = new ApiResult<bool>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = result.Result;
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = result.Result;
            }

            return r;
        }

        #endregion

        #region CustomerMessages

        /// <summary>
        /// A null productId goes through to the raw call unchanged. On success each
        /// CustomerMessageItem becomes a CustomerMessage, and a failure sets Result to null.
        /// </summary>
        public static ApiResult<List<CustomerMessage>> GetCustomerMessages(string username, string password, Guid? productId = null)
        {
            string response = ProfileInterfaceRaw.GetCustomerMessages(username, password, productId);

            ApiResult<List<CustomerMessageItem>> results = JSONSerializerHelper.Deserialize<ApiResult<List<CustomerMessageItem>>>(response, true);

            ApiResult<List<CustomerMessage>> result = new ApiResult<List<CustomerMessage>>();

            if (results.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = results.Result.Select(i => new CustomerMessage(i)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = results.ErrorString;
                result.Result = null;
            }

            return result;
        }

        public static ApiResult<bool> UpdateCustomerMessage(string username, string password, List<CustomerMessage> messages, MessageState state)
        {
            // Only the message ids are sent, read with Id.Value. Any message whose nullable Id has
            // no value throws InvalidOperationException before a request is made. The state is
            // sent as its enum member name via ToString().
            string response = ProfileInterfaceRaw.UpdateCustomerMessage(username, password, messages.Select(i=>i.Id.Value).ToList(), state.ToString());

            ApiResult<bool> results = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            return results;
        }

        public static ApiResult<bool> Test_CreateCustomerMessage(string username, string password, string subject, string content, string htmlContent, MessageState state, MessagePriority priority, string messageVisibility, Guid refEntityId)
        {
            // State and priority are sent as enum member names. messageVisibility goes as a plain
            // string, so its accepted values are set on the server side, not here.
            string response = ProfileInterfaceRaw.Test_CreateCustomerMessage(username, password, subject, content, htmlContent, state.ToString(), priority.ToString(), messageVisibility, refEntityId);

            ApiResult<bool> results = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            return results;
        }
        #endregion

        #region Delivery Destinations
        /// <summary>
        /// Each destination arrives as a list of name/value pairs, so the reply is deserialized as
        /// a list of such lists. A failed reply returns at once with Result null. A successful
        /// reply with no list counts as having no destinations and gives Success true with an empty
        /// list.
        /// </summary>
        public static ApiResult<List<BaseDeliveryDestination>> GetDeliveryDestinations(string username, string password, Guid productId)
        {
            var results = ProfileInterfaceRaw.GetDeliveryDestinations(username, password, productId);
            var jsonResult = Helper.ProcessResults<List<List<NameValueItem>>>(results);

            if (!jsonResult.Success)
            {
                return new ApiResult<List<BaseDeliveryDestination>>(false, jsonResult.ErrorString, null);
            }

            List<List<NameValueItem>> destinations = jsonResult.Result;
            if (destinations == null)
            {
                destinations = new List<List<NameValueItem>>();
            }

            List<BaseDeliveryDestination> result = new List<BaseDeliveryDestination>();

            // The converter returns null for entries it cannot type, and that null is added as is.
            // The result therefore has one entry per server entry, in the same order, and some
            // entries may be null.
            foreach (var destination in destinations)
            {
                result.Add(ConvertNameValuePairToDeliveryDestinationItem(destination));
            }

            // The success result carries null as ErrorString, where most other getters here use an
            // empty string.
            return new ApiResult<List<BaseDeliveryDestination>>(true, null, result);
        }

        /// <summary>
        /// Returns null when the GimmickType text does not parse. The text "tif" in any letter case
        /// gets an "f" appended first, so "tif" becomes "tiff" and "TIF" becomes "TIFf". The
        /// two-argument Enum.TryParse is case-sensitive, unlike the DeliveryMethodType parse in the
        /// caller. Numeric text such as "3" parses to that value whether or not it is a named
        /// member, and a null type throws at ToLower.
        /// </summary>
        private static DeliveryType? ConvertStringToDeliveryType(string type)
        {
            if (type.ToLower() == "tif")
            {
                type += "f";
            }

            DeliveryType d;
            if (Enum.TryParse(type, out d))
            {
                return d;
            }
            return null;
        }

        private static string ConvertDeliveryTypeToString(DeliveryType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Uses the default, case-sensitive string comparer, and a null list gives an empty
        /// dictionary. For a repeated name the last value wins: pairs ("To.0","a") then
        /// ("To.0","b") leave "b". A pair with a null Name makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        private static Dictionary<string, string> ConvertListNameValuePairToDictionary(List<NameValueItem> list)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (list == null)
            {
                return result;
            }

            foreach (var pair in list)
            {
                // The ContainsKey branch is needed because Dictionary.Add throws on a duplicate
                // key, while assigning through the indexer overwrites.
                if (result.ContainsKey(pair.Name))
                {
                    result[pair.Name] = pair.Value;
                }
                else
                {
                    result.Add(pair.Name, pair.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a typed delivery destination from one server entry. The keys DeliveryType and
        /// GimmickType are required, and if either is missing or fails to parse, null is returned.
        /// DeliveryDestinationId is optional. The parsed delivery method then picks the item class
        /// and the keys read for it, and the item is wrapped in its matching destination class.
        /// </summary>
        private static BaseDeliveryDestination ConvertNameValuePairToDeliveryDestinationItem(List<NameValueItem> list)
        {
            // The pairs are collapsed into a dictionary first, so every later lookup is a key
            // test, and duplicate names already hold their last value.
            var dict = ConvertListNameValuePairToDictionary(list);
            DeliveryMethodType deliveryType;
            DeliveryType deliveryContentType;
            var deliveryDestinationId = Guid.Empty;
            if (!dict.ContainsKey("DeliveryType"))
            {
                return null;
            }
            // The method type is parsed ignoring case, so "email_default_" and "Email_Default_"
            // both match.
            if (!Enum.TryParse<DeliveryMethodType>(dict["DeliveryType"], true, out deliveryType))
            {
                return null;
            }
            if (!dict.ContainsKey("GimmickType"))
            {
                return null;
            }
            // GimmickType holds the content format (the DeliveryType enum). The "DeliveryType" key
            // holds the delivery method (DeliveryMethodType) despite its name.
            var parsedContentType = ConvertStringToDeliveryType(dict["GimmickType"]);
            if (!parsedContentType.HasValue)
            {
                return null;
            }
            else
            {
                deliveryContentType = parsedContentType.Value;
            }

            if (dict.ContainsKey("DeliveryDestinationId"))
            {
                // Guid.TryParse sets its out value to Guid.Empty on failure, and its return value
                // is not checked. A malformed id therefore ends up as the same Guid.Empty as a
                // missing one.
                Guid.TryParse(dict["DeliveryDestinationId"], out deliveryDestinationId);
            }

            switch (deliveryType)
            {
                case DeliveryMethodType.Email_Default_:
                    // The three address lists start empty, so they are non-null for callers even
                    // when the entry carries no addresses.
                    var emailDest = new EmailDeliveryDestinationItem();
                    //initialize lists
                    emailDest.Cc = new List<String>();
                    emailDest.Bcc = new List<String>();
                    emailDest.To = new List<String>();

                    if (dict.ContainsKey("FileName_TemplateOnly"))
                    {
                        emailDest.FileName_TemplateOnly = dict["FileName_TemplateOnly"];
                    }
                    if (dict.ContainsKey("FileName_NoExt"))
                    {
                        emailDest.FileName_NoExt = dict["FileName_NoExt"];
                    }
                    if (dict.ContainsKey("UseSSOLink"))
                    {
                        emailDest.UseSSOLink = false;
                        // bool.TryParse writes false for text that is neither "true" nor "false"
                        // (compared case-insensitively), so an unparsable value leaves UseSSOLink
                        // false. Passing it as an out argument means UseSSOLink is a field, not a
                        // property.
                        bool.TryParse(dict["UseSSOLink"], out emailDest.UseSSOLink);
                    }
                    {
                        // Indexed keys are read from 0 upward and stop at the first missing index,
                        // so the numbering must be contiguous. With Cc.0, Cc.1 and Cc.3 present,
                        // only the first two are read. The braces give each of the three loops its
                        // own index and key variables.
                        var index = 0;
                        var key = "Cc." + (index).ToString();

                        while (dict.ContainsKey(key))
                        {
                            emailDest.Cc.Add(dict[key]);

                            index++;
                            key = "Cc." + (index).ToString();
                        }
                    }
                    {
                        var index = 0;
                        var key = "Bcc." + (index).ToString();

                        while (dict.ContainsKey(key))
                        {
                            emailDest.Bcc.Add(dict[key]);

                            index++;
                            key = "Bcc." + (index).ToString();
                        }
                    }
                    {
                        var index = 0;
                        var key = "To." + (index).ToString();

                        while (dict.ContainsKey(key))
                        {
                            emailDest.To.Add(dict[key]);

                            index++;
                            key = "To." + (index).ToString();
                        }
                    }

                    // The shared fields are set after the type-specific ones, and Id is Guid.Empty
                    // when the entry carried no usable id.
                    emailDest.DeliveryType = deliveryType;
                    emailDest.DeliveryContentType = deliveryContentType;
                    emailDest.Id = deliveryDestinationId;

                    return new EmailDeliveryDestination(emailDest);

                // All four FTP variants share one item class, and the exact variant is kept
                // through DeliveryType.
                case DeliveryMethodType.Ftp_Internal_:
                case DeliveryMethodType.Ftp_External_:
                case DeliveryMethodType.Ftp_SecureFtp_:
                case DeliveryMethodType.Ftp_FtpOverSsh_:
                    var ftpDest = new FtpDeliveryDestinationItem();

                    // Every FTP key is optional. An absent key leaves the item's initial value,
                    // which this method does not set.
                    if (dict.ContainsKey("FileName_TemplateOnly"))
                    {
                        ftpDest.FileName_TemplateOnly = dict["FileName_TemplateOnly"];
                    }
                    if (dict.ContainsKey("FileName_NoExt"))
                    {
                        ftpDest.FileName_NoExt = dict["FileName_NoExt"];
                    }
                    if (dict.ContainsKey("Port"))
                    {
                        // Convert.ToInt32 throws FormatException or OverflowException for
                        // non-numeric or out-of-range text, and that exception escapes through
                        // GetDeliveryDestinations. A null value gives 0.
                        ftpDest.Port = Convert.ToInt32(dict["Port"]);
                    }
                    if (dict.ContainsKey("Username"))
                    {
                        // The wire key is "Username" while the item field is UserName. Keys match
                        // case-sensitively, so a wire key spelled "UserName" would be ignored.
                        ftpDest.UserName = dict["Username"];
                    }
                    if (dict.ContainsKey("Password"))
                    {
                        ftpDest.Password = dict["Password"];
                    }
                    if (dict.ContainsKey("SubFolder"))
                    {
                        ftpDest.SubFolder = dict["SubFolder"];
                    }
                    if (dict.ContainsKey("ServerName"))
                    {
                        ftpDest.ServerName = dict["ServerName"];
                    }
                    if (dict.ContainsKey("InternalPath"))
                    {
                        ftpDest.InternalPath = dict["InternalPath"];
                    }

                    ftpDest.DeliveryType = deliveryType;
                    ftpDest.DeliveryContentType = deliveryContentType;
                    ftpDest.Id = deliveryDestinationId;

                    return new FtpDeliveryDestination(ftpDest);

                case DeliveryMethodType.Http_:
                case DeliveryMethodType.Http_Default_:
                case DeliveryMethodType.Http_WebHook_:
                    var httpDest = new HttpDeliveryDestinationItem();

                    if (dict.ContainsKey("Url"))
                    {
                        try
                        {
                            // When a Url key exists, Parse builds a new item that replaces the
                            // blank one. Any exception from Parse is swallowed and the blank item
                            // is kept, so a bad URL yields a destination with only the shared
                            // fields set.
                            httpDest = HttpDeliveryDestinationItem.Parse(dict["Url"]);
                        }
                        catch { }
                    }

                    // These assignments come after the possible replacement by the parsed item, so
                    // they are not lost when httpDest is swapped.
                    httpDest.DeliveryType = deliveryType;
                    httpDest.DeliveryContentType = deliveryContentType;

                    httpDest.Id = deliveryDestinationId;
                    return new HttpDeliveryDestination(httpDest);

                case DeliveryMethodType.Http_Upload_:
                    var httpUploadDest = new UploadDeliveryDestinationItem();

                    // method starts as GET but is copied to the item only when the HttpMethod key
                    // is present and parses ignoring case. Otherwise Method keeps the item's own
                    // initial value.
                    HttpMethod method = HttpMethod.GET;
                    if (dict.ContainsKey("HttpMethod") && Enum.TryParse(dict["HttpMethod"], true, out method))
                    {
                        httpUploadDest.Method = method;
                    }
                    if (dict.ContainsKey("FileName_NoExt"))
                    {
                        httpUploadDest.FileName_NoExt = dict["FileName_NoExt"];
                    }
                    if (dict.ContainsKey("FileName_TemplateOnly"))
                    {
                        httpUploadDest.FileName_TemplateOnly = dict["FileName_TemplateOnly"];
                    }
                    if (dict.ContainsKey("ContentType"))
                    {
                        httpUploadDest.ContentType = dict["ContentType"];
                    }
                    if (dict.ContainsKey("UrlTemplate"))
                    {
                        // The wire key "UrlTemplate" fills Url_TemplateOnly and "Url" fills Url;
                        // both may be present and are read independently.
                        httpUploadDest.Url_TemplateOnly = dict["UrlTemplate"];
                    }
                    if (dict.ContainsKey("Url"))
                    {
                        httpUploadDest.Url = dict["Url"];
                    }
                    // Every key beginning with "Header." becomes a header named by the rest of the
                    // key after the 7-character prefix. For example, "Header.X-Token" with value
                    // "abc" gives ("X-Token", "abc"). Headers follow the dictionary's enumeration
                    // order, and a key that is exactly "Header." gives a header with an empty
                    // name.
                    var headers = new List<Tuple<String, String>>();

                    //Headers (start with "Header.")
                    foreach (var key in dict.Keys)
                    {
                        if (key.GetType() != typeof(String))
                        {
                            continue;
                        }

                        // StartsWith(string) compares case-sensitively, so a key such as
                        // "header.X" is not picked up.
                        if (!key.StartsWith("Header."))
                        {
                            continue;
                        }

                        headers.Add(new Tuple<String, String>(key.Substring(7), dict[key]));
                    }

                    // Headers is always assigned, to an empty list when the entry has no header
                    // keys.
                    httpUploadDest.Headers = headers;
                    httpUploadDest.DeliveryType = deliveryType;
                    httpUploadDest.DeliveryContentType = deliveryContentType;
                    httpUploadDest.Id = deliveryDestinationId;

                    return new UploadDeliveryDestination(httpUploadDest);

                // Box destinations read FileName_Final rather than FileName_NoExt, plus a
                // BoxFolderId kept as text.
                case DeliveryMethodType.Http_BoxUpload_:
                    var boxDest = new BoxDeliveryDestinationItem();

                    if (dict.ContainsKey("FileName_Final"))
                    {
                        boxDest.FileName_Final = dict["FileName_Final"];
                    }
                    if (dict.ContainsKey("FileName_TemplateOnly"))
                    {
                        boxDest.FileName_TemplateOnly = dict["FileName_TemplateOnly"];
                    }
                    if (dict.ContainsKey("BoxFolderId"))
                    {
                        boxDest.BoxFolderId = dict["BoxFolderId"];
                    }

                    boxDest.DeliveryType = deliveryType;
                    boxDest.DeliveryContentType = deliveryContentType;
                    boxDest.Id = deliveryDestinationId;

                    return new BoxDeliveryDestination(boxDest);

                // Print_Default_ and any method type without a case here fall through to return
                // null. They then show up as null entries in GetDeliveryDestinations.
                case DeliveryMethodType.Print_Default_:
                    break;
            }

            return null;
        }

        /// <summary>
        /// A null destination is rejected before any request, with Success false and Result false.
        /// Otherwise the destination converts itself to a wire item through
        /// ToDeliveryDesinationItem, and the reply goes through Helper.ProcessResults.
        /// </summary>
        public static ApiResult<bool> PutDeliveryDestination(string username, string password, Guid productId, BaseDeliveryDestination destination)
        {
            BaseDeliveryDestinationItem destinationItem = null;

            if (destination == null)
            {
                return new ApiResult<bool>(false, "Missing DeliveryDestination", false);
            }

            destinationItem = destination.ToDeliveryDesinationItem();

            string response = ProfileInterfaceRaw.PutDeliveryDestination(username, password, productId, destinationItem);
            var jsonResult = Helper.ProcessResults<bool>(response);

            return jsonResult;
        }

        /// <summary>
        /// The destination is identified by id alone. Destinations read back without a
        /// DeliveryDestinationId carry Guid.Empty, and that value is what would be sent for them.
        /// </summary>
        public static ApiResult<bool> DeleteDeliveryDestination(string username, string password, Guid productId, Guid deliveryDestinationId)
        {
            string response = ProfileInterfaceRaw.DeleteDeliveryDestination(username, password, productId, deliveryDestinationId);

            var jsonResult = Helper.ProcessResults<bool>(response);

            return jsonResult;
        }
        #endregion

        #region BoxCredential

        /// <summary>
        /// The reply is returned as deserialized, with no copying of fields.
        /// </summary>
        public static ApiResult<bool> HasBoxDotComCred(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.HasBoxDotComCred(username, password, accountId);
            ApiResult<bool> result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);

            return result;
        }

        /// <summary>
        /// The credential arrives as a GenericItem and is wrapped in a BoxDotComCred only on
        /// success; a failure sets Result to null.
        /// </summary>
        public static ApiResult<BoxDotComCred> GetBoxDotComCred(string username, string password, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.GetBoxDotComCred(username, password, accountId);
            ApiResult<GenericItem> gi = JSONSerializerHelper.Deserialize<ApiResult<GenericItem>>(response, true);

            ApiResult<BoxDotComCred> result = new ApiResult<BoxDotComCred>();

            if (gi.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = new BoxDotComCred(gi.Result);
            }
            else
            {
                result.Success = false;
                result.ErrorString = gi.ErrorString;
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// The returned credential is built from the server's reply, not from the object passed in.
        /// It therefore reflects what the server sent back.
        /// </summary>
        public static ApiResult<BoxDotComCred> SetBoxDotComCred(string username, string password, BoxDotComCred credential, Guid? accountId = null)
        {
            string response = ProfileInterfaceRaw.SetBoxDotComCred(username, password, credential.ToGenericItem(), accountId);
            ApiResult<GenericItem> result = JSONSerializerHelper.Deserialize<ApiResult<GenericItem>>(response, true);

            ApiResult<BoxDotComCred> r = new ApiResult<BoxDotComCred>();

            if (result.Success)
            {
                r.Success = true;
                r.ErrorString = "";
                r.Result = new BoxDotComCred(result.Result);
            }
            else
            {
                r.Success = false;
                r.ErrorString = result.ErrorString;
                r.Result = null;
            }

            return r;
        }

        /// <summary>
        /// With no credential given, null is sent as the item, so what gets tested is decided
        /// beyond this method. Otherwise the credential is converted to a generic item first.
        /// </summary>
        public static ApiResult<bool> TestBoxDotComCred(string username, string password, BoxDotComCred credential = null, Guid? accountId = null)
        {
            GenericItem gi = null;
            if (credential != null)
            {
                gi = credential.ToGenericItem();
            }
            string response = ProfileInterfaceRaw.TestBoxDotComCred(username, password, gi, accountId);

            return JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);
        }

        /// <summary>
        /// Unlike the get, set and test calls above, accountId is required here rather than
        /// optional.
        /// </summary>
        public static ApiResult<bool> DeleteBoxDotComCred(string username, string password, Guid accountId)
        {
            string response = ProfileInterfaceRaw.DeleteBoxDotComCred(username, password, accountId);

            return JSONSerializerHelper.Deserialize<ApiResult<bool>>(response, true);
        }

        /// <summary>
        /// Each GenericItem becomes a BoxDotComFolder, and a failure gives Result null.
        /// </summary>
        public static ApiResult<List<BoxDotComFolder>> GetBoxDotComFolders(string username, string password, Guid accountId)
        {
            string response = ProfileInterfaceRaw.GetBoxDotComFolders(username, password, accountId);
            ApiResult<List<GenericItem>> results = JSONSerializerHelper.Deserialize<ApiResult<List<GenericItem>>>(response, true);

            ApiResult<List<BoxDotComFolder>> result = new ApiResult<List<BoxDotComFolder>>();

            if (results.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = results.Result.Select(i => new BoxDotComFolder(i)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = results.ErrorString;
                result.Result = null;
            }

            return result;
        }

        #endregion

        #region Usage

        /// <summary>
        /// The optional UTC bounds pass through, including as null. The reply is an F2EProductItem
        /// wrapped in a Product. Success, InfoString and ErrorString are copied, and Result stays
        /// null unless Success is true.
        /// </summary>
        public static ApiResult<Product> GetFaxUsageByProductId(string username, string password, Guid productId, DateTime? startDateUtc = null, DateTime? endDateUtc = null)
        {
            String response = ProfileInterfaceRaw.GetFaxUsageByProductId(username, password, productId, startDateUtc, endDateUtc);
            var jsonResult = Helper.ProcessResults<F2EProductItem>(response);

            var result = new ApiResult<Product>();
            result.Success = jsonResult.Success;
            result.InfoString = jsonResult.InfoString;
            result.ErrorString = jsonResult.ErrorString;

            if (result.Success)
            {
                result.Result = new Product(jsonResult.Result);
            }

            return result;
        }

        #endregion


        /// <summary>
        /// productName and extraParams are optional and go on as null when omitted. ToProduct is
        /// applied to the reply's Result whatever the Success value, so on failure the mapping runs
        /// on whatever Result the reply carried.
        /// </summary>
        public static ApiResult<Product> AddNewProduct(string username, string password, Guid accountId, Guid planId, String phoneNumber, NumberSource numberSource, string productName = null, Dictionary<String, String> extraParams = null)
        {
            String response = ProfileInterfaceRaw.AddNewProduct(username, password, accountId, planId, phoneNumber, numberSource, productName, extraParams);

            ApiResult<F2EProductItem> result = Helper.ProcessResults<F2EProductItem>(response);

            return new ApiResult<Product>()
            {
                Success = result.Success,
                InfoString = result.InfoString,
                ErrorString = result.ErrorString,
                Result = result.Result.ToProduct()
            };
        }

        /// <summary>
        /// Same flow as the overload above, but an API key string takes the place of username and
        /// password.
        /// </summary>
        public static ApiResult<Product> AddNewProduct(string apiKey, Guid accountId, Guid planId, String phoneNumber, NumberSource numberSource, string productName = null, Dictionary<String, String> extraParams = null)
        {
            String response = ProfileInterfaceRaw.AddNewProduct(apiKey, accountId, planId, phoneNumber, numberSource, productName, extraParams);

            ApiResult<F2EProductItem> result = Helper.ProcessResults<F2EProductItem>(response);

            return new ApiResult<Product>()
            {
                Success = result.Success,
                InfoString = result.InfoString,
                ErrorString = result.ErrorString,
                Result = result.Result.ToProduct()
            };
        }

        /// <summary>
        /// The reply is deserialized into a DateTime through Helper.ProcessResults. Because
        /// DateTime is a value type, Result is never null, even on failure.
        /// </summary>
        public static ApiResult<DateTime> GetCategoriesEnabledUtc(string username, string password, Guid accountId, Guid planId)
        {
            String response = ProfileInterfaceRaw.GetCategoriesEnabledUtc(username, password, accountId, planId);

            ApiResult<DateTime> result = Helper.ProcessResults<DateTime>(response);

            return result;
        }

        /// <summary>
        /// API-key variant of the call above, with the same parsing.
        /// </summary>
        public static ApiResult<DateTime> GetCategoriesEnabledUtc(string apiKey, Guid accountId, Guid planId)
        {
            String response = ProfileInterfaceRaw.GetCategoriesEnabledUtc(apiKey, accountId, planId);

            ApiResult<DateTime> result = Helper.ProcessResults<DateTime>(response);

            return result;
        }

        /// <summary>
        /// The account's flag comes straight from Helper.ProcessResults; the API-key overload below
        /// works the same way.
        /// </summary>
        public static ApiResult<bool> HasCategoriesEnabled(string username, string password, Guid accountId)
        {
            String response = ProfileInterfaceRaw.HasCategoriesEnabled(username, password, accountId);

            ApiResult<bool> result = Helper.ProcessResults<bool>(response);

            return result;
        }

        public static ApiResult<bool> HasCategoriesEnabled(string apiKey, Guid accountId)
        {
            String response = ProfileInterfaceRaw.HasCategoriesEnabled(apiKey, accountId);

            ApiResult<bool> result = Helper.ProcessResults<bool>(response);

            return result;
        }

        /// <summary>
        /// The reply is deserialized directly into AccountFaxConsoleConfig with no mapping step.
        /// </summary>
        public static ApiResult<AccountFaxConsoleConfig> GetAccountFaxConsoleConfig(string username, string password, Guid accountId)
        {
            String response = ProfileInterfaceRaw.GetAccountFaxConsoleConfig(username, password, accountId);

            ApiResult<AccountFaxConsoleConfig> result = Helper.ProcessResults<AccountFaxConsoleConfig>(response);

            return result;
        }

        /// <summary>
        /// Only the account id is sent, and the boolean reply is passed through.
        /// </summary>
        public static ApiResult<bool> EnableButtonClicked(string username, string password, Guid accountId)
        {
            String response = ProfileInterfaceRaw.EnableButtonClicked(username, password, accountId);

            ApiResult<bool> result = Helper.ProcessResults<bool>(response);

            return result;
        }

        /// <summary>
        /// Both filters are optional. ParseCategoriesResponse shapes the reply, copying the list on
        /// success and returning null on failure.
        /// </summary>
        public static ApiResult<List<FaxCategory>> GetAllAvailableCategories(string username, string password, Guid? accountId = null, Guid? productId = null)
        {
            String response = ProfileInterfaceRaw.GetAllAvailableCategories(username, password, accountId, productId);
            return ParseCategoriesResponse(response);
        }

        /// <summary>
        /// All five filter values go to the raw call. On success the list is copied into a new
        /// List, so changes to the returned list do not affect the deserialized one. A success
        /// reply without a list makes that copy throw ArgumentNullException, and on failure Result
        /// stays null.
        /// </summary>
        public static ApiResult<List<FaxCategory>> GetSystemCategories(string username, string password, bool isTemplate, bool isDefault, bool isRequired, bool isAiEnabled, string industry)
        {
            String response = ProfileInterfaceRaw.GetSystemCategories(username, password, isTemplate, isDefault, isRequired, isAiEnabled, industry);

            var result = Helper.ProcessResults<List<FaxCategory>>(response);

            ApiResult<List<FaxCategory>> r = new ApiResult<List<FaxCategory>>();

            r.Success = result.Success;
            r.InfoString = result.InfoString;
            r.ErrorString = result.ErrorString;

            if (r.Success)
            {
                r.Result = new List<FaxCategory>(result.Result);
            }

            return r;
        }

        /// <summary>
        /// Removes the categories in the list from the given ids
        /// </summary>
        public static ApiResult<bool> RemoveCategories(string username, string password, List<FaxCategory> list, List<IFaxId> ids)
        {
            // Both lists go to the raw layer as given. On failure Result keeps its default of
            // false, and on success it is the server's value.
            String response = ProfileInterfaceRaw.RemoveCategories(username, password, list, ids);

            var result = Helper.ProcessResults<bool>(response);

            ApiResult<bool> r = new ApiResult<bool>();

            r.Success = result.Success;
            r.InfoString = result.InfoString;
            r.ErrorString = result.ErrorString;

            if (r.Success)
            {
                r.Result = result.Result;
            }

            return r;
        }

        /// <summary>
        /// Adds the categories in the list to the given ids
        /// </summary>
        public static ApiResult<bool> AddCategories(string username, string password, List<FaxCategory> list, List<IFaxId> ids)
        {
            // Same shape as RemoveCategories, calling the add endpoint instead.
            String response = ProfileInterfaceRaw.AddCategories(username, password, list, ids);

            var result = Helper.ProcessResults<bool>(response);

            ApiResult<bool> r = new ApiResult<bool>();

            r.Success = result.Success;
            r.InfoString = result.InfoString;
            r.ErrorString = result.ErrorString;

            if (r.Success)
            {
                r.Result = result.Result;
            }

            return r;
        }

        /// <summary>
        /// Catches every exception from deserialization, and also a reply that deserializes to
        /// null, and returns a failed result with fixed messages and default(T) as Result. Callers
        /// of this helper therefore always get a non-null ApiResult. A reply that deserializes but
        /// reports Success false is returned as is, with the server's own messages.
        /// </summary>
        internal static ApiResult<T> ParseDirectResponse<T>(String response)
        {
            try
            {
                ApiResult<T> result = JSONSerializerHelper.Deserialize<ApiResult<T>>(response, true);
                if (result == null)
                {
                    // Throwing here sends a null envelope into the catch below, so it gets the
                    // same failure result as a parse error.
                    throw new InvalidOperationException("The response was empty.");
                }

                return result;
            }
            catch (Exception)
            {
                return new ApiResult<T>()
                {
                    Success = false,
                    ErrorString = "Unable to parse the Profile API response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = default(T)
                };
            }
        }

        /// <summary>
        /// Works in two stages: ParseDirectResponse handles deserialization, then each GenericItem
        /// is mapped to an AllowedSender. A failure at either stage gives Success false with an
        /// empty list, never null. A server failure keeps the server's ErrorString and InfoString,
        /// while a mapping failure uses fixed messages.
        /// </summary>
        internal static ApiResult<List<AllowedSender>> ParseAllowedSendersResponse(String response)
        {
            ApiResult<List<GenericItem>> senders = ParseDirectResponse<List<GenericItem>>(response);

            if (!senders.Success)
            {
                return new ApiResult<List<AllowedSender>>()
                {
                    Success = false,
                    ErrorString = senders.ErrorString,
                    InfoString = senders.InfoString,
                    Result = new List<AllowedSender>()
                };
            }

            // A successful envelope with a null list makes Select throw ArgumentNullException, and
            // the catch turns it into the mapping failure. An exception from any single
            // AllowedSender constructor is handled the same way, so one bad item fails the whole
            // list.
            try
            {
                return new ApiResult<List<AllowedSender>>()
                {
                    Success = true,
                    ErrorString = string.Empty,
                    InfoString = senders.InfoString,
                    Result = senders.Result.Select(item => new AllowedSender(item)).ToList()
                };
            }
            catch (Exception)
            {
                return new ApiResult<List<AllowedSender>>()
                {
                    Success = false,
                    ErrorString = "Unable to map the allowed-sender response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = new List<AllowedSender>()
                };
            }
        }

        /// <summary>
        /// Same two-stage pattern for a single product: parse through ParseDirectResponse, then
        /// construct a Product from the F2EProductItem. Failures at either stage return Result
        /// null, and an exception from the Product constructor becomes the fixed mapping message.
        /// </summary>
        internal static ApiResult<Product> ParseF2EProductDetailResponse(String response)
        {
            ApiResult<F2EProductItem> detail = ParseDirectResponse<F2EProductItem>(response);
            if (!detail.Success)
            {
                return new ApiResult<Product>()
                {
                    Success = false,
                    ErrorString = detail.ErrorString,
                    InfoString = detail.InfoString,
                    Result = null
                };
            }

            try
            {
                return new ApiResult<Product>()
                {
                    Success = true,
                    ErrorString = string.Empty,
                    InfoString = detail.InfoString,
                    Result = new Product(detail.Result)
                };
            }
            catch (Exception)
            {
                return new ApiResult<Product>()
                {
                    Success = false,
                    ErrorString = "Unable to map the product response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = null
                };
            }
        }

        /// <summary>
        /// Two-stage like ParseAllowedSendersResponse, but failures return Result null rather than
        /// an empty list. A successful envelope without a list fails inside Select and is reported
        /// as a mapping failure.
        /// </summary>
        internal static ApiResult<List<FaxCoverPage>> ParseFaxCoverPagesResponse(String response)
        {
            ApiResult<List<FaxCoverPageItem>> coverPages = ParseDirectResponse<List<FaxCoverPageItem>>(response);
            if (!coverPages.Success)
            {
                return new ApiResult<List<FaxCoverPage>>()
                {
                    Success = false,
                    ErrorString = coverPages.ErrorString,
                    InfoString = coverPages.InfoString,
                    Result = null
                };
            }

            try
            {
                return new ApiResult<List<FaxCoverPage>>()
                {
                    Success = true,
                    ErrorString = string.Empty,
                    InfoString = coverPages.InfoString,
                    Result = coverPages.Result.Select(item => new FaxCoverPage(item)).ToList()
                };
            }
            catch (Exception)
            {
                return new ApiResult<List<FaxCoverPage>>()
                {
                    Success = false,
                    ErrorString = "Unable to map the cover-page response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = null
                };
            }
        }

        /// <summary>
        /// Uses Helper.ProcessResults rather than ParseDirectResponse and has no catch. Any
        /// exception from that helper, or from copying a null list on success, therefore reaches
        /// the caller. On success the list is copied into a new List, and on failure Result is
        /// null.
        /// </summary>
        internal static ApiResult<List<FaxCategory>> ParseCategoriesResponse(String response)
        {
            ApiResult<List<FaxCategory>> categories = Helper.ProcessResults<List<FaxCategory>>(response);

            return new ApiResult<List<FaxCategory>>()
            {
                Success = categories.Success,
                ErrorString = categories.ErrorString,
                InfoString = categories.InfoString,
                Result = categories.Success ? new List<FaxCategory>(categories.Result) : null
            };
        }
    }
}
