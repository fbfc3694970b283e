/*
 * Wraps raw workflow and fax calls, converting the caller's IFaxId items to the internal item form
 * before most raw calls and turning the JSON replies into typed ApiResult values. The fax download
 * methods rebuild the reply's items as FaxDesc objects. The workflow queries hand their JSON to
 * Helper.ProcessResults, and the classification report deserializes it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Mgt.Helpers;

namespace SELVILOR.SDK.Mgt
{
    public static class WorkflowInterface
    {
        /// <summary>
        /// Forwards to WorkflowInterfaceRaw's static value, so a set here is shared process-wide
        /// with that class; AppType works the same way.
        /// </summary>
        public static string RestUrlTemplate { get { return WorkflowInterfaceRaw.RestUrlTemplate; } set { WorkflowInterfaceRaw.RestUrlTemplate = value; } }

        public static AppType AppType { get { return WorkflowInterfaceRaw.AppType; } set { WorkflowInterfaceRaw.AppType = value; } }

        public static ApiResult<List<IFaxId>> GetFaxDownloadUrls(string username, string password, Guid productId, List<IFaxId> items, FileFormat format = FileFormat.PDF)
        {            
            // The format is sent as the lower-cased enum name, so FileFormat.PDF becomes "pdf".
            string json = WorkflowInterfaceRaw.GetFaxDownloadUrls(username, password, productId, FaxDesc.ToFaxIdItemList(items), format.ToString().ToLower());
            var result = JSONSerializerHelper.Deserialize<ApiResult<List<Models.Internal.FaxDescItem>>>(json, true);
            var ret = new ApiResult<List<IFaxId>>();

            if (result.Success == true)
            {
                ret.Success = true;
                ret.ErrorString = "";
                // Each returned item is wrapped in a new FaxDesc, so the caller gets IFaxId
                // objects rather than the internal item type.
                ret.Result = result.Result.Select(i => new FaxDesc(i) as IFaxId).ToList();
            }
            else
            {
                // On failure Result is an empty list, never null, and only ErrorString is copied;
                // the reply's InfoString is not carried over.
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                ret.Result = new List<IFaxId>();
            }

            return ret;
        }

        /// <summary>
        /// Same flow as GetFaxDownloadUrls, differing only in the raw call it makes.
        /// </summary>
        public static ApiResult<List<IFaxId>> GetFaxDownloadTokens(string username, string password, Guid productId, List<IFaxId> items, FileFormat format = FileFormat.PDF)
        {
            string json = WorkflowInterfaceRaw.GetFaxDownloadTokens(username, password, productId, FaxDesc.ToFaxIdItemList(items), format.ToString().ToLower());
            var result = JSONSerializerHelper.Deserialize<ApiResult<List<Models.Internal.FaxDescItem>>>(json, true);
            var ret = new ApiResult<List<IFaxId>>();

            if (result.Success == true)
            {
                ret.Success = true;
                ret.ErrorString = "";
                ret.Result = result.Result.Select(i => new FaxDesc(i) as IFaxId).ToList();
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                ret.Result = new List<IFaxId>();
            }

            return ret;
        }

        public static ApiResult<List<WorkflowInfo>> GetProductWorkflow(string username, string password)
        {
            string json = WorkflowInterfaceRaw.GetProductWorkflow(username, password);
            var ret = Helper.ProcessResults<List<WorkflowInfo>>(json);
            return ret;
        }

        public static ApiResult<List<WorkflowInfo>> GetWorkflowState(string username, string password, List<IFaxId> faxIds)
        {
            // The fax ids go to the raw call as given, without the FaxDesc conversion the other
            // fax methods use.
            string json = WorkflowInterfaceRaw.GetWorkflowState(username, password, faxIds);
            var ret = Helper.ProcessResults<List<WorkflowInfo>>(json);
            return ret;
        }

        public static ApiResult<bool> SendFaxClassificationError(string username, string password, IFaxId item, string emailAddress)
        {
            string json = WorkflowInterfaceRaw.SendFaxClassificationError(username, password, FaxDesc.ToFaxIdItem(item), emailAddress);
            // The deserialized result is returned directly, with no fallback built here.
            var ret = JSONSerializerHelper.Deserialize<ApiResult<bool>>(json, true);
            return ret;
        }
    }
}
