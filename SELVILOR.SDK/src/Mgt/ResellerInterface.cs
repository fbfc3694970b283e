/*
 * Wraps ResellerInterfaceRaw so callers get typed ApiResult objects instead of the raw JSON
 * strings it returns. Each public method passes its credentials (a user name and password, or an
 * API key) and arguments to the matching raw call, then converts the response in one of two ways.
 * Some methods hand the JSON to Helper.ProcessResults, either into the public type directly or
 * into an internal item type mapped by a lambda. Others deserialize with JSONSerializerHelper and
 * copy Success, ErrorString, InfoString and Result into a new ApiResult by hand. The only shared
 * state is RestUrlTemplate and AppType, which are stored on ResellerInterfaceRaw rather than here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Helpers;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Mgt
{
    /// <summary>
    /// To interface with the API for SELVILOR.SDK.Mgt
    /// </summary>
    public static class ResellerInterface
    {

        /// <summary>
        /// Has no backing field of its own: both accessors read and write
        /// ResellerInterfaceRaw.RestUrlTemplate, so a value set through either class is the one
        /// both classes see.
        /// </summary>
        public static string RestUrlTemplate
        {
            get
            {
                return ResellerInterfaceRaw.RestUrlTemplate;
            }
            set
            {
                ResellerInterfaceRaw.RestUrlTemplate = value;
            }
        }

        /// <summary>
        /// The type of application
        /// </summary>
        public static AppType AppType
        {
            // Like RestUrlTemplate, the value lives on ResellerInterfaceRaw, and this getter and
            // the setter below only forward to it.
            get
            {
                return ResellerInterfaceRaw.AppType;
            }
            set
            {
                ResellerInterfaceRaw.AppType = value;
            }
        }
        
        #region Admin Reseller

        /// <summary>
        /// Asks the raw layer for the open invoices of one reseller and returns them as a FileItem.
        /// </summary>
        public static ApiResult<FileItem> GetOpenInvoicesZip(string username, string password, Guid resellerId)
        {
            //return a FileItem
            string fileItemJson = ResellerInterfaceRaw.GetOpenInvoicesZip(username, password, resellerId);
            // FileItem is deserialized directly by ProcessResults, so no mapping lambda or
            // internal item type is involved.
            var fileItemResult = Helper.ProcessResults<FileItem>(fileItemJson);
            return fileItemResult;
        }

        /// <summary>
        /// Lists resellers: the response is read as internal ResellerItem objects, and each one is
        /// converted to the public ResellerInfo through ToResellerInfo.
        /// </summary>
        public static ApiResult<List<ResellerInfo>> GetResellers(string username, string password)
        {
            // Returns the server response as a JSON string; all interpretation of it happens
            // below.
            string responseJson = ResellerInterfaceRaw.GetResellers(username, password);
            // The flag passed as true here is passed the same way in every direct deserialization
            // in this class.
            ApiResult<List<ResellerItem>> itemResult = JSONSerializerHelper.Deserialize<ApiResult<List<ResellerItem>>>(responseJson, true) ?? new ApiResult<List<ResellerItem>>(false, "An error has occured");

            // Because of the ?? fallback above, itemResult is never null here. Unreadable or empty
            // JSON that deserializes to null becomes a failed result with the generic "An error
            // has occured" message.
            var result = new ApiResult<List<ResellerInfo>>();
            // On success ErrorString is forced to an empty string and InfoString is not copied. A
            // missing list is replaced by an empty one before mapping, so a success response with
            // no Result gives a list of count 0 rather than null.
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = (itemResult.Result ?? new List<ResellerItem>(0)).Select(x => x.ToResellerInfo()).ToList();
            }
            else
            {
                // On failure both message strings are carried over and Result stays null, so
                // callers must check Success before touching Result.
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// Converts the public ResellerInfo to the internal ResellerItem with ToResellerItem before
        /// sending it. The reply is read as a plain bool result.
        /// </summary>
        public static ApiResult<bool> SetResellerInfo(string username, string password, ResellerInfo reseller)
        {
            string responseJson = ResellerInterfaceRaw.SetResellerInfo(username, password, reseller.ToResellerItem());

            var itemResult = Helper.ProcessResults<bool>(responseJson);

            return itemResult;
        }

        /// <summary>
        /// Uses the two-type form of ProcessResults: the reply is deserialized as AccountItem, and
        /// the lambda maps it to the public AccountInfo through ToAccountInfo.
        /// </summary>
        public static ApiResult<AccountInfo> SetupAccountWithPlan(string userName, string password, Guid accountId, Guid cataloguePlanId, bool useTokenBilling)
        {
            string responseJson = ResellerInterfaceRaw.SetupAccountWithPlan(userName, password, accountId, cataloguePlanId, useTokenBilling);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }
        /// <summary>
        /// API-key counterpart of the overload above; it differs only in the credentials passed to
        /// the raw call, and the response conversion is identical.
        /// </summary>
        public static ApiResult<AccountInfo> SetupAccountWithPlan(string apiKey, Guid accountId, Guid cataloguePlanId, bool useTokenBilling)
        {
            string responseJson = ResellerInterfaceRaw.SetupAccountWithPlan(apiKey, accountId, cataloguePlanId, useTokenBilling);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }
        /// <summary>
        /// Convenience overload: wraps pricingInformation in a new ResellerAccountSetupInfo with
        /// only PricingInformation set and delegates to the full user-name overload below. Every
        /// other setup field is left at its default value.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlan(string userName, string password, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupPricingInformation pricingInformation)
        {
            ResellerAccountSetupInfo accountSetupInfo = new ResellerAccountSetupInfo()
            {
                PricingInformation = pricingInformation
            };

            return UpdatePlan(userName, password, resellerId, accountId, cataloguePlanId, accountSetupInfo);
        }
        /// <summary>
        /// Same wrapping as the previous overload, but delegates to the API-key version that takes
        /// a whole ResellerAccountSetupInfo.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlan(string apiKey, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupPricingInformation pricingInformation)
        {
            ResellerAccountSetupInfo accountSetupInfo = new ResellerAccountSetupInfo()
            {
                PricingInformation = pricingInformation
            };

            return UpdatePlan(apiKey, resellerId, accountId, cataloguePlanId, accountSetupInfo);
        }

        /// <summary>
        /// Sends the full setup info with the chosen catalogue plan; the account returned by the
        /// server is mapped from AccountItem to AccountInfo.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlan(string userName, string password, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupInfo accountSetupInfo)
        {
            string responseJson = ResellerInterfaceRaw.UpdatePlan(userName, password, resellerId, accountId, cataloguePlanId, accountSetupInfo);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }
        /// <summary>
        /// API-key form of the full UpdatePlan; the response handling matches the user-name form.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlan(string apiKey, Guid resellerId, Guid accountId, Guid cataloguePlanId, ResellerAccountSetupInfo accountSetupInfo)
        {
            string responseJson = ResellerInterfaceRaw.UpdatePlan(apiKey, resellerId, accountId, cataloguePlanId, accountSetupInfo);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }

        /// <summary>
        /// contractExpirationUtc and clearExpiration are both forwarded unchanged. This method does
        /// not check how they combine, for example a date given together with clearExpiration set
        /// to true.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlanContractExpiration(string userName, string password, Guid resellerId, Guid accountId, DateTime? contractExpirationUtc, bool clearExpiration = false)
        {
            string responseJson = ResellerInterfaceRaw.UpdatePlanContractExpiration(userName, password, resellerId, accountId, contractExpirationUtc, clearExpiration);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }
        /// <summary>
        /// API-key version of the contract-expiration update; the default of false for
        /// clearExpiration is the same here.
        /// </summary>
        public static ApiResult<AccountInfo> UpdatePlanContractExpiration(string apiKey, Guid resellerId, Guid accountId, DateTime? contractExpirationUtc, bool clearExpiration = false)
        {
            string responseJson = ResellerInterfaceRaw.UpdatePlanContractExpiration(apiKey, resellerId, accountId, contractExpirationUtc, clearExpiration);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }

        #endregion

        #region Reseller

        /// <summary>
        /// Shorthand that creates the account with no inbound phone by passing null for
        /// inboundPhone to the overload below.
        /// </summary>
        public static ApiResult<AccountInfo> CreateAccount(Guid resellerId, string userName, string password, Guid accountSetupInfoId)
        {
            return CreateAccount(resellerId, userName, password, accountSetupInfoId, null);
        }
        /// <summary>
        /// Creates an account for the reseller from a stored account setup info id. The reply is
        /// mapped from AccountItem to AccountInfo like the plan-update methods.
        /// </summary>
        public static ApiResult<AccountInfo> CreateAccount(Guid resellerId, string userName, string password, Guid accountSetupInfoId, string inboundPhone)
        {
            string responseJson = ResellerInterfaceRaw.CreateAccount(resellerId, userName, password, accountSetupInfoId, inboundPhone);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }
        /// <summary>
        /// API-key shorthand; inboundPhone is passed as null.
        /// </summary>
        public static ApiResult<AccountInfo> CreateAccount(Guid resellerId, string apiKey, Guid accountSetupInfoId)
        {
            return CreateAccount(resellerId, apiKey, accountSetupInfoId, null);
        }
        /// <summary>
        /// API-key form of CreateAccount; only the credentials sent to the raw call differ.
        /// </summary>
        public static ApiResult<AccountInfo> CreateAccount(Guid resellerId, string apiKey, Guid accountSetupInfoId, string inboundPhone)
        {
            string responseJson = ResellerInterfaceRaw.CreateAccount(resellerId, apiKey, accountSetupInfoId, inboundPhone);
            ApiResult<AccountInfo> result = Helper.ProcessResults<AccountInfo, AccountItem>(responseJson, x => x.ToAccountInfo());
            return result;
        }

        /// <summary>
        /// Creates a product on an account. planId may be null, and copyExistingProduct is
        /// forwarded as given. The reply is deserialized here as ProductItem and converted with
        /// ToProduct.
        /// </summary>
        public static ApiResult<Product> CreateProduct(string userName, string password, Guid accountId, Guid? planId, string phoneNumber, bool copyExistingProduct)
        {
            string productJson = ResellerInterfaceRaw.CreateProduct(userName, password, accountId, planId, phoneNumber, copyExistingProduct);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<ProductItem>>(productJson, true) ?? new ApiResult<ProductItem>(false, "An error has occured");
            var result = new ApiResult<Product>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                // The item is converted as returned. There is no empty default before the call,
                // unlike the reseller list in GetResellers.
                result.Result = itemResult.Result.ToProduct();
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }
        /// <summary>
        /// API-key twin of CreateProduct with the same success and failure copying.
        /// </summary>
        public static ApiResult<Product> CreateProduct(string apiKey, Guid accountId, Guid? planId, string phoneNumber, bool copyExistingProduct)
        {
            string productJson = ResellerInterfaceRaw.CreateProduct(apiKey, accountId, planId, phoneNumber, copyExistingProduct);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<ProductItem>>(productJson, true) ?? new ApiResult<ProductItem>(false, "An error has occured");
            var result = new ApiResult<Product>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result.ToProduct();
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// Searches for available inbound numbers. count, tollFree and areaCodes go to the raw call
        /// unchanged. A list of strings needs no mapping, so on success the deserialized list
        /// itself becomes Result.
        /// </summary>
        public static ApiResult<List<string>> SearchInboundNumbers(string userName, string password, int count, bool tollFree, List<string> areaCodes)
        {
            string responseJson = ResellerInterfaceRaw.SearchInboundNumbers(userName, password, count, tollFree, areaCodes);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<List<string>>>(responseJson, true) ?? new ApiResult<List<string>>(false, "An error has occured");
            var result = new ApiResult<List<string>>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }
        /// <summary>
        /// API-key version of the number search with identical result handling.
        /// </summary>
        public static ApiResult<List<string>> SearchInboundNumbers(string apiKey, int count, bool tollFree, List<string> areaCodes)
        {
            string responseJson = ResellerInterfaceRaw.SearchInboundNumbers(apiKey, count, tollFree, areaCodes);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<List<string>>>(responseJson, true) ?? new ApiResult<List<string>>(false, "An error has occured");
            var result = new ApiResult<List<string>>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// Fetches the reseller's catalogue and wraps each CataloguePlanItem in a CataloguePlan
        /// through its constructor.
        /// </summary>
        public static ApiResult<List<CataloguePlan>> GetCatalogue(string userName, string password, Guid resellerId)
        {
            string responseJson = ResellerInterfaceRaw.GetCatalogue(userName, password, resellerId);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<List<CataloguePlanItem>>>(responseJson, true) ?? new ApiResult<List<CataloguePlanItem>>(false, "An error has occured");
            var result = new ApiResult<List<CataloguePlan>>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                // The null-conditional keeps a missing list as null even on success. So a success
                // reply without Result gives Result == null here, whereas GetResellers would give
                // an empty list.
                result.Result = itemResult.Result?.Select(x=> new CataloguePlan(x)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }
        /// <summary>
        /// API-key form of GetCatalogue; it has the same null handling for a missing list.
        /// </summary>
        public static ApiResult<List<CataloguePlan>> GetCatalogue(string apiKey, Guid resellerId)
        {
            string responseJson = ResellerInterfaceRaw.GetCatalogue(apiKey, resellerId);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<List<CataloguePlanItem>>>(responseJson, true) ?? new ApiResult<List<CataloguePlanItem>>(false, "An error has occured");
            var result = new ApiResult<List<CataloguePlan>>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result?.Select(x => new CataloguePlan(x)).ToList();
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// TokenMatrix is deserialized directly with no internal item type, so on success the
        /// object is passed through as is.
        /// </summary>
        public static ApiResult<TokenMatrix> GetTokenMatrix(string userName, string password, Guid resellerId)
        {
            string responseJson = ResellerInterfaceRaw.GetTokenMatrix(userName, password, resellerId);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<TokenMatrix>>(responseJson, true) ?? new ApiResult<TokenMatrix>(false, "An error has occured");
            var result = new ApiResult<TokenMatrix>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }
        /// <summary>
        /// API-key version of GetTokenMatrix.
        /// </summary>
        public static ApiResult<TokenMatrix> GetTokenMatrix(string apiKey, Guid resellerId)
        {
            string responseJson = ResellerInterfaceRaw.GetTokenMatrix(apiKey, resellerId);
            var itemResult = JSONSerializerHelper.Deserialize<ApiResult<TokenMatrix>>(responseJson, true) ?? new ApiResult<TokenMatrix>(false, "An error has occured");
            var result = new ApiResult<TokenMatrix>();
            if (itemResult.Success == true)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = itemResult.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = itemResult.ErrorString;
                result.InfoString = itemResult.InfoString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// Sends info to be created for the reseller. The returned ResellerAccountSetupInfo is
        /// whatever ProcessResults builds from the response JSON, not the info argument itself.
        /// </summary>
        public static ApiResult<ResellerAccountSetupInfo> CreateAccountSetupInfo(string userName, string password, Guid resellerId,
            ResellerAccountSetupInfo info)
        {
            string json = ResellerInterfaceRaw.CreateAccountSetupInfo(userName, password, resellerId, info);
            var result = Helper.ProcessResults<ResellerAccountSetupInfo>(json);
            return result;
        }

        /// <summary>
        /// API-key form of CreateAccountSetupInfo.
        /// </summary>
        public static ApiResult<ResellerAccountSetupInfo> CreateAccountSetupInfo(string apiKey, Guid resellerId,
            ResellerAccountSetupInfo info)
        {
            string json = ResellerInterfaceRaw.CreateAccountSetupInfo(apiKey, resellerId, info);
            var result = Helper.ProcessResults<ResellerAccountSetupInfo>(json);
            return result;
        }


        /// <summary>
        /// Sends an existing setup info to be stored. As with creation, the result comes from the
        /// server's response and not from the passed object.
        /// </summary>
        public static ApiResult<ResellerAccountSetupInfo> SetAccountSetupInfo(string userName, string password, Guid resellerId,
            ResellerAccountSetupInfo info)
        {
            string json = ResellerInterfaceRaw.SetAccountSetupInfo(userName, password, resellerId, info);
            var result = Helper.ProcessResults<ResellerAccountSetupInfo>(json);
            return result;
        }
        /// <summary>
        /// API-key form of SetAccountSetupInfo.
        /// </summary>
        public static ApiResult<ResellerAccountSetupInfo> SetAccountSetupInfo(string apiKey, Guid resellerId,
            ResellerAccountSetupInfo info)
        {
            string json = ResellerInterfaceRaw.SetAccountSetupInfo(apiKey, resellerId, info);
            var result = Helper.ProcessResults<ResellerAccountSetupInfo>(json);
            return result;
        }



        /// <summary>
        /// Passes null for infoIds to the raw call; what a null id list selects is decided there.
        /// includeFiles is forwarded unchanged.
        /// </summary>
        public static ApiResult<List<ResellerAccountSetupInfo>> GetAccountSetupInfo(string userName, string password, Guid resellerId, bool includeFiles)
        {
            string json = ResellerInterfaceRaw.GetAccountSetupInfo(userName, password, resellerId, null, includeFiles);
            var result = Helper.ProcessResults<List<ResellerAccountSetupInfo>>(json);
            return result;
        }
        /// <summary>
        /// Same request, but restricted to the given infoIds. The list is passed as is, so null
        /// behaves like the overload above.
        /// </summary>
        public static ApiResult<List<ResellerAccountSetupInfo>> GetAccountSetupInfo(string userName, string password, Guid resellerId, List<Guid> infoIds, bool includeFiles)
        {
            string json = ResellerInterfaceRaw.GetAccountSetupInfo(userName, password, resellerId, infoIds, includeFiles);
            var result = Helper.ProcessResults<List<ResellerAccountSetupInfo>>(json);
            return result;
        }

        /// <summary>
        /// API-key form with an explicit id list.
        /// </summary>
        public static ApiResult<List<ResellerAccountSetupInfo>> GetAccountSetupInfo(string apiKey, Guid resellerId, List<Guid> infoIds, bool includeFiles)
        {
            string json = ResellerInterfaceRaw.GetAccountSetupInfo(apiKey, resellerId, infoIds, includeFiles);
            var result = Helper.ProcessResults<List<ResellerAccountSetupInfo>>(json);
            return result;
        }
        /// <summary>
        /// API-key form that passes null for infoIds, matching the user-name overload without ids.
        /// </summary>
        public static ApiResult<List<ResellerAccountSetupInfo>> GetAccountSetupInfo(string apiKey, Guid resellerId, bool includeFiles)
        {
            string json = ResellerInterfaceRaw.GetAccountSetupInfo(apiKey, resellerId, null, includeFiles);
            var result = Helper.ProcessResults<List<ResellerAccountSetupInfo>>(json);
            return result;
        }


        /// <summary>
        /// Deletes the setup infos whose ids are listed; the reply is read as a bool result by
        /// ProcessResults.
        /// </summary>
        public static ApiResult<bool> DeleteAccountSetupInfo(string userName, string password, Guid resellerId, List<Guid> infoIds)
        {
            string json = ResellerInterfaceRaw.DeleteAccountSetupInfo(userName, password, resellerId, infoIds);
            var result = Helper.ProcessResults<bool>(json);
            return result;
        }
        /// <summary>
        /// API-key version of the delete; the ids are forwarded unchanged.
        /// </summary>
        public static ApiResult<bool> DeleteAccountSetupInfo(string apiKey, Guid resellerId, List<Guid> infoIds)
        {
            string json = ResellerInterfaceRaw.DeleteAccountSetupInfo(apiKey, resellerId, infoIds);
            var result = Helper.ProcessResults<bool>(json);
            return result;
        }

        #endregion
        
    }
}
