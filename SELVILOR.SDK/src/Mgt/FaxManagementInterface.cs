using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Mgt
{
    /// <summary>
    /// Typed wrapper over FaxManagementInterfaceRaw: each call sends the request through the raw
    /// layer and turns the returned string into an ApiResult.
    /// </summary>
    public static class FaxManagementInterface
    {
        //urls
        public static string RestUrlTemplate { get { return FaxManagementInterfaceRaw.RestUrlTemplate; } set { FaxManagementInterfaceRaw.RestUrlTemplate = value; } }
        /// <summary>
        /// These settings are stored on FaxManagementInterfaceRaw, so a value set here also applies
        /// to direct raw calls, and the reverse.
        /// </summary>
        public static AppType AppType { get { return FaxManagementInterfaceRaw.AppType; } set { FaxManagementInterfaceRaw.AppType = value; } }
        public static string AppSource { get { return FaxManagementInterfaceRaw.AppSource; } set { FaxManagementInterfaceRaw.AppSource = value; } }

        #region GetFaxApplicationState
        /// <summary>
        /// This method returns the application state of the specified fax.
        /// </summary>
        /// <param name="username">The account user identifier to authenticate the request.</param>
        /// <param name="password">The password of the account user identifier.</param>
        /// <param name="faxId">The identifier of the faxforward transaction job, faxforward service order, simpleok transaction, etc.</param>
        /// <param name="applicationName">The applicationName of the applicationState to return.</param>
        /// <returns>Returns the application state of the fax.</returns>
        public static ApiResult<ApplicationState> GetFaxApplicationState(string username, string password, Guid faxId, ApplicationName applicationName)
        {
            // The enum is passed as-is here, while the other calls pass
            // applicationName.ToString().
            string response = FaxManagementInterfaceRaw.GetFaxApplicationState(username, password, faxId, applicationName);
            return Mgt.Helpers.Helper.ProcessResults<ApplicationState>(response);
        }

        public static ApiResult<List<FaxCategory>> GetFaxTransCategoriesByFaxTransJobId(string username, string password, List<IFaxId> ids)
        {
            // ids is handed straight to the raw call; an empty or null list is not checked here.
            string response = FaxManagementInterfaceRaw.GetFaxTransCategoriesByFaxTransJobId(username, password, ids);
            // The deserialized result is copied field by field into a fresh ApiResult instead of
            // being returned directly.
            ApiResult<List<FaxCategory>> processed = Mgt.Helpers.Helper.ProcessResults<List<FaxCategory>>(response);
            ApiResult<List<FaxCategory>> result = new ApiResult<List<FaxCategory>>();
            result.Success = processed.Success;
            result.InfoString = processed.InfoString;
            result.ErrorString = processed.ErrorString;
            // On failure Result keeps its default value, so callers must check Success before
            // reading the list.
            if(result.Success)
            {
                // Copies the list so the caller never holds the list instance produced by
                // deserialization.
                result.Result = new List<FaxCategory>(processed.Result);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// State and application name travel as enum names via ToString(), so renaming an enum
        /// member changes the value the service receives.
        /// </summary>
        public static ApiResult<List<Models.Internal.ProductItem>> GetProductsByStatus(string username, string password, ApplicationName applicationName, 
            ApplicationState applicationState, Direction direction, DateTime? startDateUtc = null, DateTime? endDateUtc = null, bool onlyGetProductsWithAvailableFaxFile = false, bool includeHidden = false)
        {            
            string response = FaxManagementInterfaceRaw.GetProductsByStatus(
                    username, password, applicationName.ToString(), applicationState.ToString(), startDateUtc, endDateUtc, direction, onlyGetProductsWithAvailableFaxFile, includeHidden);
            return Helpers.Helper.ProcessResults<List<Models.Internal.ProductItem>>(response);
        }

        /// <summary>
        /// The boolean filter maps to IncludeOnlyFaxesWithAvailableFile when true and None when false. The overload
        /// that takes AdditionalFaxInfo allows other filters.
        /// </summary>
        public static ApiResult<List<FaxDesc>> GetFaxesByStatus(string username, string password, Guid productId, 
            ApplicationName applicationName, ApplicationState applicationState, Direction direction, DateTime? startDateUtc = null, DateTime? endDateUtc = null, 
            int count = 100, bool onlyFaxesWithAvailableFile = false, bool includeHidden = false)
        {
            // count defaults to 100 and is passed through without a range check.
            string response = FaxManagementInterfaceRaw.GetFaxesByStatus(
                username, password, productId, applicationName.ToString(), applicationState.ToString(), startDateUtc, endDateUtc, direction, count, 
                onlyFaxesWithAvailableFile ? AdditionalFaxInfo.IncludeOnlyFaxesWithAvailableFile : AdditionalFaxInfo.None, includeHidden);
            return ParseFaxesByStatusResponse(response);
        }

        /// <summary>
        /// A call that names neither the bool nor the AdditionalFaxInfo argument matches both
        /// overloads and will not compile, so one of them must be named.
        /// </summary>
        public static ApiResult<List<FaxDesc>> GetFaxesByStatus(string username, string password, Guid productId,
            ApplicationName applicationName, ApplicationState applicationState, Direction direction, DateTime? startDateUtc = null, DateTime? endDateUtc = null,
            int count = 100, AdditionalFaxInfo includedFilter = AdditionalFaxInfo.None, bool includeHidden = false)
        {
            string response = FaxManagementInterfaceRaw.GetFaxesByStatus(
                username, password, productId, applicationName.ToString(), applicationState.ToString(), startDateUtc, endDateUtc, direction, count,
                includedFilter, includeHidden);
            return ParseFaxesByStatusResponse(response);
        }

        public static ApiResult<List<IFaxId>> GetFaxDescriptionsWithAdditionalInfo(string username, string password, Guid productId, List<IFaxId> items, 
            AdditionalFaxInfo includedFilter = AdditionalFaxInfo.None, Direction direction = Direction.NotSet)
        {
            // Items are converted with FaxDesc.ToFaxIdItemList before sending; the parsed reply
            // comes back as new FaxDesc objects, not the caller's instances.
            string response = FaxManagementInterfaceRaw.GetFaxDescriptionsWithAdditionalInfoRaw(username, password, productId, 
                FaxDesc.ToFaxIdItemList(items), includedFilter, direction);
            return ParseFaxDescriptionsWithAdditionalInfoResponse(response);
        }

        #region SetFaxApplicationState
        /// <summary>
        /// This method sets the application state of the specified fax.
        /// </summary>
        /// <param name="username">The account user identifier to authenticate the request.</param>
        /// <param name="password">The password of the account user identifier.</param>
        /// <param name="faxId">The identifier of the faxforward transaction job, faxforward service order, simpleok transaction, etc.</param>
        /// <param name="applicationName">The applicationName of the applicationState to set.</param>
        /// <param name="applicationState">The new applicationState (i.e. new or in progress)</param>
        /// <returns>Returns true when the state has been set.</returns>
        public static ApiResult<Boolean> SetFaxApplicationState(string username, string password, Guid faxId, ApplicationName applicationName, ApplicationState applicationState)
        {
            // Success means the service accepted the change; the bool Result carries the service's
            // own answer.
            string response = FaxManagementInterfaceRaw.SetFaxApplicationState(username, password, faxId, applicationName.ToString(), applicationState.ToString());
            return Mgt.Helpers.Helper.ProcessResults<bool>(response);
        }
        #endregion

        #region GetFaxStateCount
        /// <summary>
        /// This method counts the faxes that are in the specified application state.
        /// </summary>
        /// <param name="username">The account user identifier to authenticate the request.</param>
        /// <param name="password">The password of the account user identifier.</param>
        /// <param name="applicationName">The product category to query.</param>
        /// <param name="applicationState">The applicationState of faxes to count.</param>
        /// <param name="direction">Filter by inbound or outbound.</param>
        /// <param name="productId">The Guid representing the group that the faxes belong to.  Pass in null to query for all accounts.</param>
        /// <param name="startDateUtc">The beginning date to run the report, in UTC.</param>
        /// <param name="endDateUtc">The ending date to run the report, in UTC.</param>
        /// <returns>The number of faxes in the specified state.</returns>
        public static ApiResult<int> GetFaxStateCount(
            string username, string password, 
            ApplicationName applicationName, 
            ApplicationState applicationState,
            Direction direction,
            Guid? productId = null,
            DateTime? startDateUtc = null,
            DateTime? endDateUtc = null, 
            bool onlyCountFaxesWithAvailableFaxFile = false, 
            bool includeHidden = false)
        {
            // A null productId is passed through; per the parameter docs, null counts across all
            // accounts.
            string response = FaxManagementInterfaceRaw.GetFaxStateCount(username, password, 
                applicationName.ToString(), applicationState.ToString(), direction, productId, startDateUtc, endDateUtc, 
                onlyCountFaxesWithAvailableFaxFile, includeHidden);
            return Mgt.Helpers.Helper.ProcessResults<int>(response);
        }
        #endregion

        #region ParseFaxesByStatusResponse
        /// <summary>
        /// Never throws: any exception while processing or mapping becomes a failed ApiResult with
        /// fixed messages and a null Result.
        /// </summary>
        internal static ApiResult<List<FaxDesc>> ParseFaxesByStatusResponse(string response)
        {
            ApiResult<List<Models.Internal.FaxDescItem>> rawResult;
            ApiResult<List<FaxDesc>> result;
            try
            {
                rawResult = Mgt.Helpers.Helper.ProcessResults<List<Models.Internal.FaxDescItem>>(response);
                // On failure the service's error and info strings are kept and Result is set to
                // null.
                if (!rawResult.Success)
                {
                    result = new ApiResult<List<FaxDesc>>()
                    {
                        Success = false,
                        ErrorString = rawResult.ErrorString,
                        InfoString = rawResult.InfoString,
                        Result = null,
                    };
                }
                else
                {
                    // A successful response whose Result is null makes Select throw; the catch
                    // below turns that into the generic mapping failure.
                    result = new ApiResult<List<FaxDesc>>()
                    {
                        Success = true,
                        ErrorString = rawResult.ErrorString,
                        InfoString = rawResult.InfoString,
                        Result = rawResult.Result.Select(item => new FaxDesc(item)).ToList(),
                    };
                }
            }
            catch (Exception)
            {
                result = new ApiResult<List<FaxDesc>>()
                {
                    Success = false,
                    ErrorString = "Unable to map the fax-status response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = null,
                };
            }
            return result;
        }
        #endregion

        #region ParseFaxDescriptionsWithAdditionalInfo
        /// <summary>
        /// Same pattern as ParseFaxesByStatusResponse, except that failures return an empty list
        /// instead of null, so callers can enumerate Result without a null check.
        /// </summary>
        internal static ApiResult<List<IFaxId>> ParseFaxDescriptionsWithAdditionalInfoResponse(string response)
        {
            ApiResult<List<Models.Internal.FaxDescItem>> rawResult;
            ApiResult<List<IFaxId>> result;
            try
            {
                rawResult = Mgt.Helpers.Helper.ProcessResults<List<Models.Internal.FaxDescItem>>(response);
                if (!rawResult.Success)
                {
                    result = new ApiResult<List<IFaxId>>()
                    {
                        Success = false,
                        ErrorString = rawResult.ErrorString,
                        InfoString = rawResult.InfoString,
                        Result = new List<IFaxId>(),
                    };
                }
                else
                {
                    result = new ApiResult<List<IFaxId>>()
                    {
                        Success = true,
                        ErrorString = rawResult.ErrorString,
                        InfoString = rawResult.InfoString,
                        Result = rawResult.Result.Select(item => new FaxDesc(item) as IFaxId).ToList(),
                    };
                }
            }
            catch (Exception)
            {
                result = new ApiResult<List<IFaxId>>()
                {
                    Success = false,
                    ErrorString = "Unable to map the fax-description response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = new List<IFaxId>(),
                };
            }
            return result;
        }
        #endregion
    }
}
