/*
 * Turns report requests into typed results. Each method passes its credentials and arguments to
 * the matching ReportInterfaceRaw call, which returns a JSON string. That string is deserialized
 * into an ApiResult over internal or shared models, and internal file items are mapped to public
 * FileDetail objects. The two static properties keep no state here; they read and write the raw
 * layer's static members, so a value set through either class is the one both see. Older methods
 * build the returned ApiResult by hand, while newer ones hand the JSON and a mapping delegate to
 * Helper.ProcessResults.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using System.Web;
using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt
{    
    /// <summary>
    /// Stateless facade whose methods can be called in any order; its only settings live in
    /// ReportInterfaceRaw.
    /// </summary>
    public static class ReportInterface
    {
        /// <summary>
        /// Reads and writes ReportInterfaceRaw.RestUrlTemplate directly, so assigning here before a
        /// report call changes the template the raw layer holds.
        /// </summary>
        public static string RestUrlTemplate
        {
            get { return SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.RestUrlTemplate; }
            set { SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.RestUrlTemplate = value; }
        }
        /// <summary>
        /// Forwards to ReportInterfaceRaw.AppType in the same way as RestUrlTemplate; nothing is
        /// cached in this class.
        /// </summary>
        public static AppType AppType
        {
            get { return SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.AppType; }
            set { SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.AppType = value; }
        }

        /// <summary>
        /// The start and end dates go to the raw call unchanged, so callers must already supply UTC
        /// values as the parameter names state.
        /// </summary>
        public static ApiResult<List<FileDetail>> GetF2EPeriodicDetailReport(string username, string password, Guid productId, DateTime startDateUTC, DateTime endDateUTC)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetF2EPeriodicDetailReport(username, password, productId, startDateUTC, endDateUTC);
            // The JSON is read as a whole ApiResult envelope, so Success, ErrorString, InfoString
            // and Result all come from the response body.
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<List<SELVILOR.SDK.Models.Internal.FileItem>>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<List<FileDetail>>();

            if (result_internal.Success)
            {
                result.Success = true;
                // On success ErrorString is set to an empty string rather than left as received,
                // and InfoString is not copied, so only a failed result carries the server's info
                // text.
                result.ErrorString = "";
                // Converts the whole internal FileItem list into FileDetail objects in one call.
                result.Result = SELVILOR.SDK.Models.FileDetailExtensionMethods.ToFileDetails(result_internal.Result);
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.InfoString = result_internal.InfoString;
                // A failed call always yields a null Result, so callers must check Success before
                // using the list.
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as GetF2EPeriodicDetailReport, differing only in the raw call it
        /// makes.
        /// </summary>
        public static ApiResult<List<FileDetail>> GetF2EPeriodicExceptionReport(string username, string password, Guid productId, DateTime startDateUTC, DateTime endDateUTC)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetF2EPeriodicExceptionReport(username, password, productId, startDateUTC, endDateUTC);
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<List<SELVILOR.SDK.Models.Internal.FileItem>>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<List<FileDetail>>();

            if (result_internal.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = SELVILOR.SDK.Models.FileDetailExtensionMethods.ToFileDetails(result_internal.Result);
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.InfoString = result_internal.InfoString;
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// Unlike the periodic reports, the failure branch of this overload copies ErrorString but
        /// not InfoString, so InfoString is left at its default on failure.
        /// </summary>
        public static ApiResult<List<FileDetail>> GetF2EUserMfaReport(string username, string password)
        {
            string json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetF2EUserMfaReport(username, password);
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<List<SELVILOR.SDK.Models.Internal.FileItem>>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<List<FileDetail>>();

            if (result_internal.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = SELVILOR.SDK.Models.FileDetailExtensionMethods.ToFileDetails(result_internal.Result);
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// Same mapping as the overload above, with accountId forwarded to the raw call to select
        /// the account.
        /// </summary>
        public static ApiResult<List<FileDetail>> GetF2EUserMfaReport(string username, string password, Guid accountId)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetF2EUserMfaReport(username, password, accountId);
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<List<SELVILOR.SDK.Models.Internal.FileItem>>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<List<FileDetail>>();

            if (result_internal.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = SELVILOR.SDK.Models.FileDetailExtensionMethods.ToFileDetails(result_internal.Result);
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.Result = null;
            }
            return result;
        }

        /// <summary>
        /// reportType.ToString() sends the enum member's name, not its numeric value, so renaming a
        /// HeReportType member changes the text sent to the raw call.
        /// </summary>
        public static ApiResult<List<FileDetail>> GetReport(string username, string password, HeReportType reportType, Dictionary<string, string> reportParameters)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetReport(username, password, reportType.ToString(), reportParameters);
            // ProcessResults receives the JSON and a delegate that maps the internal FileItem list
            // to FileDetail objects, replacing the hand-written success and failure branches used
            // above.
            var result = Helper.ProcessResults<List<FileDetail>, List<SELVILOR.SDK.Models.Internal.FileItem>>(json, resultInternal => SELVILOR.SDK.Models.FileDetailExtensionMethods.ToFileDetails(resultInternal));
            return result;
        }

        public static ApiResult<AccountSummary> GetAccountDashboard(string username, string password, Guid accountId)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetAccountDashboard(username, password, accountId);
            // AccountSummary is deserialized straight into the public type, so no mapping step is
            // needed and the deserialized object itself becomes Result.
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<AccountSummary>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<AccountSummary>();

            if (result_internal.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = result_internal.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// Same pattern as GetAccountDashboard, keyed by resellerId and returning a
        /// ResellerSummary.
        /// </summary>
        public static ApiResult<ResellerSummary> GetResellerDashboard(string username, string password, Guid resellerId)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetResellerDashboard(username, password, resellerId);
            var result_internal = JSONSerializerHelper.Deserialize<ApiResult<ResellerSummary>>(json, isWrappedInApiResult: true);
            var result = new ApiResult<ResellerSummary>();

            if (result_internal.Success)
            {
                result.Success = true;
                result.ErrorString = "";
                result.Result = result_internal.Result;
            }
            else
            {
                result.Success = false;
                result.ErrorString = result_internal.ErrorString;
                result.Result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns a single file rather than a list, so the delegate uses ToFileDetail on one
        /// FileItem.
        /// </summary>
        public static ApiResult<FileDetail> GetResellerPlanCatalogueWithTokenMatrixPdf(string username, string password, Guid resellerId)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetResellerPlanCatalogueWithTokenMatrixPdf(username, password, resellerId);
            var result = Helper.ProcessResults<FileDetail, SELVILOR.SDK.Models.Internal.FileItem>(json,
                resultInternal => resultInternal.ToFileDetail());
            return result;
        }

        /// <summary>
        /// Same single-file flow as GetResellerPlanCatalogueWithTokenMatrixPdf, calling the token
        /// matrix endpoint of the raw layer.
        /// </summary>
        public static ApiResult<FileDetail> GetResellerTokenMatrixPdf(string username, string password, Guid resellerId)
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetResellerTokenMatrixPdf(username, password, resellerId);
            var result = Helper.ProcessResults<FileDetail, SELVILOR.SDK.Models.Internal.FileItem>(json,
                resultInternal => resultInternal.ToFileDetail());
            return result;
        }

        /// <summary>
        /// creditMode and planName are forwarded to the raw call as given; when the caller omits
        /// planName, the empty-string default is passed on.
        /// </summary>
        public static ApiResult<FileDetail> GetResellerPlanCataloguePdf(string username, string password, Guid resellerId, bool creditMode, string planName = "")
        {
            var json = SELVILOR.SDK.Mgt.Internal.ReportInterfaceRaw.GetResellerPlanCataloguePdf(username, password, resellerId, creditMode, planName);
            var result = Helper.ProcessResults<FileDetail, SELVILOR.SDK.Models.Internal.FileItem>(json,
                resultInternal => resultInternal.ToFileDetail());
            return result;

        }
    }
}
