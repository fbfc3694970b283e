using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SuperCommon;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Fax.Internal;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Mgt.Internal
{
    /// <summary>
    /// Static REST wrappers for address book contacts; each call builds a URL from RestUrlTemplate,
    /// sends it and returns the raw response string without checking http.Error.
    /// </summary>
    public static class ContactInterfaceRaw
    {
        static ContactInterfaceRaw()
        {
            // Set here rather than in the field initializer. Callers may overwrite it at any time,
            // and it applies to every request built afterwards.
            HttpRequestTimeoutSecs = 1100;
        }

        /// <summary>
        /// A format string with a {0} slot for the API method name. It must be set before any call,
        /// or string.Format throws on a null template.
        /// </summary>
        public static string RestUrlTemplate { get; set; }
        public static AppType AppType { get; set; } = AppType.None;

        public static int HttpRequestTimeoutSecs;

        /// <summary>
        /// Passes this class's AppType and timeout, not the ones held by the fax or setup classes.
        /// </summary>
        private static wwHttp GetHttp(string username, string password,
            Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            var http = wwHttpApiHelper.GetHttp(username, password, productId, cookies, accountId,
                null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        private static wwHttp GetHttp(string apiKey, Guid? productId = null, bool cookies = false, Guid? accountId = null)
        {
            var http = wwHttpApiHelper.GetHttp(apiKey, productId, cookies, accountId,
                null, AppType, HttpRequestTimeoutSecs);
            return http;
        }

        /// <summary>
        /// Search active crm contact list ( auth client or admin user ), search with pagination
        /// </summary>
        /// <param name="username">username or api key</param>
        /// <param name="password">password or api key</param>
        /// <param name="page">page number</param>
        /// <param name="itemsPerPage">itemsper page</param>
        /// <param name="searchString">Search By Name, LookupId, UID  or Email</param>
        /// <param name="filters">default is "ActiveAndPublic" means both External and Personal Active Contacts</param>
        /// <returns></returns>
        public static string SearchContactList_ForAdmin(string username, string password, int page = 1, int itemsPerPage = 10,
            string searchString = null, List<ContactVisibility> filters = null)
        {
            // Unlike SearchContactList, this never sends a productId, so the search is not scoped
            // to a product.
            var api = "Contact_GetContactList_ForAdmin_PagedSearch";
            var url = string.Format(RestUrlTemplate, api);
            var http = GetHttp(username, password, null);

            var parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "page", Value = page.ToString() });
            parames.Add(new NameValueItem() { Name = "count", Value = itemsPerPage.ToString() });
            // An empty or null search string is left out rather than sent blank.
            if (!string.IsNullOrEmpty(searchString))
            {
                parames.Add(new NameValueItem() { Name = "searchString", Value = searchString });
            }
            // Filters are joined as "A,B" with no trailing comma, and they are omitted entirely
            // when the list is null or empty.
            if (filters != null && filters.Count > 0)
            {
                var strFilters = string.Join(",",filters.Select(i => i.ToString()).ToArray());
                parames.Add(new NameValueItem() { Name = "filters", Value = strFilters });
            }
            http.AddParameterList(parames, "MethodParams");

            return http.GetUrl(url);
        }

        /// <summary>
        /// Search active crm contact list , search with pagination
        /// </summary>
        /// <param name="username">username or api key</param>
        /// <param name="password">password or api key</param>
        /// <param name="productId">productId or null</param>
        /// <param name="page">page number</param>
        /// <param name="itemsPerPage">itemsper page</param>
        /// <param name="searchString">Search By Name, LookupId, UID  or Email</param>
        /// <param name="filters">default is "ActiveAndPublic" means both External and Personal Active Contacts</param>
        /// <returns></returns>
        [Obsolete("This method is obsolete.  Use SearchContactList_ForSend() or SearchContactList_ForAdmin() instead.")]
        public static string SearchContactList(string username, string password, Guid? productId = null, int page = 1, int itemsPerPage = 10,
            string searchString = null, List<ContactVisibility> filters = null)
        {
            var api = "Contact_GetContactList_PagedSearch";
            var url = string.Format(RestUrlTemplate, api);
            var http = GetHttp(username, password, productId);

            var parames = new List<NameValueItem>();
            parames.Add(new NameValueItem() { Name = "page", Value = page.ToString() });
            parames.Add(new NameValueItem() { Name = "count", Value = itemsPerPage.ToString() });
            if (!string.IsNullOrEmpty(searchString))
            {
                parames.Add(new NameValueItem() { Name = "searchString", Value = searchString });
            }
            if (filters != null && filters.Count > 0)
            {
                string filter = "";
                // This builds "A,B," with a trailing comma, unlike the join in
                // SearchContactList_ForAdmin.
                filters.ForEach(i => { filter = filter + i.ToString() + ","; });
                parames.Add(new NameValueItem() { Name = "filters", Value = filter });
            }
            http.AddParameterList(parames, "MethodParams");

            return http.GetUrl(url);

        }

        /// <summary>
        /// Gets active crm contact list for product send 
        /// </summary>
        /// <param name="username">username or api key</param>
        /// <param name="password">password or api key</param>
        /// <param name="productId">productId or null</param>
        /// <returns></returns>
        public static string GetContactList(string username, string password, Guid? productId = null)
        {
            // Delegates to FaxInterfaceRaw, so that class's template, AppType and timeout apply,
            // not this class's.
            return FaxInterfaceRaw.GetContactList(username, password, productId);
        }

        public static string GetAllContactList(string username, string password)
        {
            return FaxInterfaceRaw.GetAllContactList(username, password);
        }

        /// <summary>
        /// Save CRM Contact
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="contact"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static string SaveContact(string username, string password, ContactItem contact, Guid? productId = null)
        {
            var api = "Contact_SaveContact";
            var url = string.Format(RestUrlTemplate, api);
            var http = GetHttp(username, password, productId);
            // The contact goes as a JSON post field rather than as a method parameter.
            http.AddPostKey("CrmContact", JSONSerializerHelper.SerializeToString(contact));
            return http.GetUrl(url);
        }

        /// <summary>
        /// Delete CRM Contact
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static string DeleteContact(string username, string password, ContactItem contact)
        {
            var api = "Contact_DeleteContact";
            var url = string.Format(RestUrlTemplate, api);
            // No productId is passed, so deletion is not scoped to a product.
            var http = GetHttp(username, password);
            http.AddPostKey("CrmContact", JSONSerializerHelper.SerializeToString(contact));
            return http.GetUrl(url);
        }
    }
}
