using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperCommon;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Fax.Internal;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// Stateless wrapper over the management REST methods. Each call builds a fresh request and
    /// returns the service's JSON reply as a string. The static settings below are shared by every
    /// caller in the process.
    /// </summary>
    public static class FaxManagementInterfaceRaw
    {
        #region properties

        //*** apptype
        public static SELVILOR.SDK.Models.AppType AppType { get; set; } = default(SELVILOR.SDK.Models.AppType);

        //*** rest url
        public static string RestUrlTemplate { get; set; }

        //*** app source
        public static string AppSource { get; set; }

        //*** timeout in seconds for setting the timeout on the wwHttp request
        public static int HttpRequestTimeoutSecs = 1100;

        #endregion

        #region helpers
        private static wwHttp GetHttp(string username, string password, Guid? productId = null, bool cookies = false)
        {
            wwHttp http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, null, null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false)
        {
            wwHttp http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, null, null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        private static string GetResponseStr(wwHttp http, string url)
        {
            string strResult = http.GetUrl(url);
            // A transport failure yields a JSON envelope with Success false instead of an
            // exception, so callers parse one reply shape either way.
            if (http.Error) strResult = SetupInterfaceRaw.CreateErrorResponse(http.ErrorMsg);
            return strResult;
        }

        #endregion

        #region access

        public static string GetFaxTransCategoriesByFaxTransJobId(string username, string password, List<IFaxId> ids)
        {
            string methodName = "Profile_GetFaxTransCategoriesByFaxTransJobId";
            wwHttp http = GetHttp(username, password);
            http.AddParameterList(ids, "FaxIds");
            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        /// <summary>
        /// Calls the Fax_GetProductsByStatus method returning products
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="applicationType"></param>
        /// <param name="applicationState"></param>
        /// <param name="getProductsWithAvailableFaxFile"></param>
        /// <param name="includeHidden"></param>
        /// <returns></returns>
        public static string GetProductsByStatus(string username, string password, string applicationType, string applicationState, DateTime? startDateUtc, DateTime? endDateUtc, Direction? direction, bool getProductsWithAvailableFaxFile, bool includeHidden = false)
        {
            string methodName = "Fax_GetProductsByStatus";
            wwHttp http = GetHttp(username, password);

            //*** add in the date and direction
            if (startDateUtc.HasValue) http.AddPostKey("StartDate", WfDateTime.ToApiString(startDateUtc.Value));
            if (endDateUtc.HasValue) http.AddPostKey("EndDate", WfDateTime.ToApiString(endDateUtc.Value));
            // The date and direction keys are only posted when given, so a null leaves the range
            // or direction to the service. The nullable enum's ToString yields the member name.
            if (direction.HasValue) http.AddPostKey("FaxDirection", direction.ToString());

            //*** Parameters get thrown onto the httpWriter as a list of NameValueItem  
            var methodparams = new List<NameValueItem>();

            methodparams.Add(new NameValueItem { Name = "ApplicationType", Value = applicationType.ToString() });
            methodparams.Add(new NameValueItem { Name = "ApplicationState", Value = applicationState.ToString() });
            // bool.ToString gives "True" or "False", capitalized.
            methodparams.Add(new NameValueItem { Name = "OnlyShowAvailableFaxFile", Value = getProductsWithAvailableFaxFile.ToString() });
            // includeHidden is posted only when true. When it is false the key is left out, not
            // sent as false.
            if (includeHidden)
                methodparams.Add(new NameValueItem { Name = "includeHidden", Value = "true" });

            // The list is posted under the "MethodParams" key and is separate from the plain post
            // keys added above.
            http.AddParameterList(methodparams, "MethodParams");

            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        /// <summary>
        /// Calls the Fax_GetFaxesByStatus method
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="productId"></param>
        /// <param name="applicationType"></param>
        /// <param name="applicationState"></param>
        /// <param name="count"></param>
        /// <param name="includeHidden"></param>
        /// <returns></returns>
        public static string GetFaxesByStatus(
            string username, string password, Guid productId,
            string applicationType, string applicationState, DateTime? startDateUtc, DateTime? endDateUtc, Direction? direction, int count,
            AdditionalFaxInfo includedFilter = AdditionalFaxInfo.None, bool includeHidden = false)
        {
            string methodName = "Fax_GetFaxesByStatus";
            // The product id goes into the request through GetHttp, not as a method parameter.
            wwHttp http = GetHttp(username, password, productId);

            //*** add in the date and direction
            if (startDateUtc.HasValue) http.AddPostKey("StartDate", WfDateTime.ToApiString(startDateUtc.Value));
            if (endDateUtc.HasValue) http.AddPostKey("EndDate", WfDateTime.ToApiString(endDateUtc.Value));
            if (direction.HasValue) http.AddPostKey("FaxDirection", direction.ToString());

            //*** Parameters get thrown onto the httpWriter as a list of NameValueItem  
            var methodparams = new List<NameValueItem>();

            methodparams.Add(new NameValueItem { Name = "ApplicationType", Value = applicationType.ToString() });
            methodparams.Add(new NameValueItem { Name = "ApplicationState", Value = applicationState.ToString() });
            // The count is sent as given. Its meaning for zero or negative values is decided by
            // the service.
            methodparams.Add(new NameValueItem { Name = "Count", Value = count.ToString() });
            if (includeHidden)
                methodparams.Add(new NameValueItem { Name = "includeHidden", Value = "true" });

            //*** need to loop over the AdditionalFaxInfo enum so we can automatically serialize it. fun!
            Enum.GetValues(typeof(AdditionalFaxInfo)).OfType<AdditionalFaxInfo>().Where(i => i != AdditionalFaxInfo.None).ToList()
                .ForEach(i => methodparams.Add(new NameValueItem { Name = DisplayWrapper<AdditionalFaxInfo>.GetDisplayName(i), Value = includedFilter.HasFlag(i).ToString() }));

            http.AddParameterList(methodparams, "MethodParams");

            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        /// <summary>
        /// Calls the Fax_GetFaxDescriptions method returning a list of Fax Description Objects
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="productId"></param>
        /// <param name="items"></param>
        /// <param name="includedFilter"></param>
        /// <returns></returns>
        public static string GetFaxDescriptionsWithAdditionalInfoRaw(string username, string password, Guid productId, List<FaxIdItem> items, AdditionalFaxInfo includedFilter = AdditionalFaxInfo.None, Direction direction = Direction.NotSet)
        {
            string methodName = "Fax_GetFaxDescriptionsUsingIds";
            wwHttp http = GetHttp(username, password, productId);

            //*** add in the direction
            http.AddPostKey("FaxDirection", direction.ToString());

            // The fax ids are posted under "FaxIds" and the flags under "MethodParams". Each list
            // gets its own key.
            http.AddParameterList(items, "FaxIds");

            var filterItems = new List<NameValueItem>();

            //*** need to loop over the AdditionalFaxInfo enum so we can automatically serialize it. fun!
            Enum.GetValues(typeof(AdditionalFaxInfo)).OfType<AdditionalFaxInfo>().Where(i => i != AdditionalFaxInfo.None).ToList()
                .ForEach(i => filterItems.Add(new NameValueItem { Name = DisplayWrapper<AdditionalFaxInfo>.GetDisplayName(i), Value = includedFilter.HasFlag(i).ToString() }));

            http.AddParameterList(filterItems, "MethodParams");

            // The URL here is built from FaxInterfaceRaw.RestUrlTemplate, not this class's
            // RestUrlTemplate, so that template must also hold a {0} slot for the method name.
            return GetResponseStr(http, string.Format(FaxInterfaceRaw.RestUrlTemplate, methodName));
        }

        /// <summary>
        /// Gets the Fax Application State for a given fax id and application type
        /// </summary>
        /// <param name="faxId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="applicationType"></param>
        /// <returns>json encoded response from method</returns>
        public static string GetFaxApplicationState(string username, string password, Guid faxId, ApplicationName applicationType)
        {
            string methodName = "Fax_GetFaxApplicationState";
            wwHttp http = GetHttp(username, password);

            //*** Method Parameters get thrown onto the httpWriter as a list of NameValueItem  
            var methodparams = new List<NameValueItem>();

            // The enum member name is sent as the application type, so renaming an ApplicationName
            // member changes what is posted.
            methodparams.Add(new NameValueItem { Name = "ApplicationType", Value = applicationType.ToString() });

            http.AddParameterList(methodparams, "MethodParams");

            //*** Twice to get a FaxId employed as a Method Prm Collection
            http.AddParameterList(new List<Guid> { faxId }, "Ids");

            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        /// <summary>
        /// Sets the Fax Application State for a given fax id and application type
        /// </summary>
        /// <param name="faxId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns>json encoded response from method</returns>
        public static string SetFaxApplicationState(string username, string password, Guid faxId, string applicationType, string applicationState)
        {
            string methodName = "Fax_SetFaxApplicationState";
            wwHttp http = GetHttp(username, password);

            //*** Method Parameters get thrown onto the httpWriter as a list of NameValueItem  
            var methodparams = new List<NameValueItem>();

            // applicationType and applicationState are strings here, so a null value throws
            // NullReferenceException before any request is made.
            methodparams.Add(new NameValueItem { Name = "ApplicationType", Value = applicationType.ToString() });
            methodparams.Add(new NameValueItem { Name = "ApplicationState", Value = applicationState.ToString() });

            //*** And then we write to the stream
            http.AddParameterList(methodparams, "MethodParams");

            //*** Twice to get a FaxId employed as a Method Prm Collection, which is more of an object than a list
            http.AddParameterList(new List<Guid> { faxId }, "Ids");

            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        public static string GetFaxStateCount(string username, string password, string applicationType, string applicationState,
            Direction direction, Guid? productId, DateTime? startDateUtc, DateTime? endDateUtc, bool countFaxesWithAvailableFaxFile, bool includeHidden = false)
        {
            string methodName = "Fax_GetFaxStateCount";
            // productId may be null, in which case the request carries no product and the count is
            // not limited to one product.
            wwHttp http = GetHttp(username, password, productId);

            //*** add in the date and direction
            if (startDateUtc.HasValue) http.AddPostKey("StartDate", WfDateTime.ToApiString(startDateUtc.Value));
            if (endDateUtc.HasValue) http.AddPostKey("EndDate", WfDateTime.ToApiString(endDateUtc.Value));
            // Direction is non-nullable here, so it is always posted, unlike the optional dates
            // above.
            http.AddPostKey("FaxDirection", direction.ToString());

            //*** Method Parameters get thrown onto the httpWriter as a list of NameValueItem  
            var methodparams = new List<NameValueItem>();

            methodparams.Add(new NameValueItem { Name = "ApplicationType", Value = applicationType.ToString() });
            methodparams.Add(new NameValueItem { Name = "ApplicationState", Value = applicationState.ToString() });
            // Same "OnlyShowAvailableFaxFile" key that GetProductsByStatus uses for its own filter
            // flag.
            methodparams.Add(new NameValueItem { Name = "OnlyShowAvailableFaxFile", Value = countFaxesWithAvailableFaxFile.ToString() });
            if (includeHidden)
                methodparams.Add(new NameValueItem { Name = "includeHidden", Value = "true" });

            http.AddParameterList(methodparams, "MethodParams");

            return GetResponseStr(http, string.Format(RestUrlTemplate, methodName));
        }

        #endregion
    }
}
