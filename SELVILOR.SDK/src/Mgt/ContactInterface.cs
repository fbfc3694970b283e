/*
 * Wraps the raw contact calls in ContactInterfaceRaw, which return JSON strings, and turns them
 * into typed ApiResult values. The search, save and delete methods share one path: call the raw
 * method, deserialize the wrapped ApiResult, use a generic failure result if deserialization
 * yields null, then copy the success flag and error text into a fresh result. Search results are
 * converted from ContactItem pages to Contact pages, and contacts are converted to ContactItem
 * before being sent. The two list methods skip this path and return whatever Fax.FaxInterface
 * returns. The URL template and AppType are stored only on ContactInterfaceRaw, so setting them
 * here changes every raw call.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using SELVILOR.SDK.Common;
using SuperCommon;
using SELVILOR.SDK.Mgt.Internal;

namespace SELVILOR.SDK.Mgt
{
    public static class ContactInterface
    {
        /// <summary>
        /// Pass-through only: reading or writing this property reads or writes
        /// ContactInterfaceRaw.RestUrlTemplate, so there is no separate copy to keep in sync.
        /// </summary>
        public static string RestUrlTemplate
        {
            get { return ContactInterfaceRaw.RestUrlTemplate; }
            set { ContactInterfaceRaw.RestUrlTemplate = value; }
        }

        public static AppType AppType
        {
            get { return ContactInterfaceRaw.AppType; }
            set { ContactInterfaceRaw.AppType = value; }
        }

        /// <summary>
        /// Same flow as SearchContactList, except that the raw admin call takes no product id.
        /// </summary>
        public static ApiResult<Page<Contact>> SearchContactList_ForAdmin(
            string username, string password,
            int page = 1,
            int itemsPerPage = 10,
            string searchString = null,
            List<ContactVisibility> filters = null
        )
        {
            var result_s = ContactInterfaceRaw.SearchContactList_ForAdmin(
                username, password,
                page,
                itemsPerPage,
                searchString,
                filters
            );
            // The ?? fallback means result is never null at the Success check below; a null
            // deserialization reports failure with a generic message.
            var result = JSONSerializerHelper.Deserialize<ApiResult<Page<ContactItem>>>(result_s, isWrappedInApiResult: true) ?? new ApiResult<Page<ContactItem>>(false, "An error has occured");

            var ret = new ApiResult<Page<Contact>>();
            if (result.Success)
            {
                ret.Success = true;
                ret.ErrorString = "";
                // The ContactItem page is mapped to a Contact page, and ErrorString is reset to
                // empty rather than copied.
                ret.Result = result.Result.ToContactPage();
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                // Only ErrorString is carried over on failure; InfoString is not copied here,
                // unlike in SaveContact.
                ret.Result = null;
            }
            return ret;
        }

        /// <summary>
        /// A null productId is forwarded unchanged to the raw call.
        /// </summary>
        public static ApiResult<Page<Contact>> SearchContactList(
            string username, string password,
            Guid? productId = null,
            int page = 1,
            int itemsPerPage = 10,
            string searchString = null,
            List<ContactVisibility> filters = null
        )
        {
            var result_s = ContactInterfaceRaw.SearchContactList(
                username, password,
                productId,
                page,
                itemsPerPage,
                searchString,
                filters
            );
            var result = JSONSerializerHelper.Deserialize<ApiResult<Page<ContactItem>>>(result_s, isWrappedInApiResult: true) ?? new ApiResult<Page<ContactItem>>(false, "An error has occured");

            var ret = new ApiResult<Page<Contact>>();
            if (result.Success)
            {
                ret.Success = true;
                ret.ErrorString = "";
                ret.Result = result.Result.ToContactPage();
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                ret.Result = null;
            }
            return ret;
        }

        /// <summary>
        /// Delegates to Fax.FaxInterface instead of ContactInterfaceRaw, so both the result and its
        /// error handling come from that class.
        /// </summary>
        public static ApiResult<List<Contact>> GetContactList(
            string username, string password,
            Guid? productId = null
        )
        {
            return Fax.FaxInterface.GetContactList(
                username: username,
                password: password,
                productId: productId
            );
        }

        public static ApiResult<List<Contact>> GetAllContactList(
            string username, string password
        )
        {
            return Fax.FaxInterface.GetAllContactList(
                username: username,
                password: password
            );
        }

        public static ApiResult<bool> SaveContact(
            string username, string password,
            Contact c,
            Guid? prodId = null
        )
        {
            // The Contact is converted with ToContactItem before sending, and prodId is forwarded
            // as productId, possibly null.
            var result_s = ContactInterfaceRaw.SaveContact(
                username: username,
                password: password,
                contact: c.ToContactItem(),
                productId: prodId
            );
            var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(result_s, isWrappedInApiResult: true) ?? new ApiResult<bool>(false, "An error has occured");

            var ret = new ApiResult<bool>();
            if (result.Success)
            {
                ret.Success = true;
                ret.ErrorString = "";
                // Result is set to true from the success flag, not taken from the deserialized
                // bool.
                ret.Result = true;
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                // Of the methods here, only SaveContact forwards InfoString on failure.
                ret.InfoString = result.InfoString;
                ret.Result = false;
            }

            return ret;
        }

        public static ApiResult<bool> DeleteContact(
            string username, string password,
            Contact c      
        )
        {
            // The whole contact is converted and sent, not just an identifier.
            var result_s = ContactInterfaceRaw.DeleteContact(
                username: username,
                password: password,
                contact: c.ToContactItem()
            );
            var result = JSONSerializerHelper.Deserialize<ApiResult<bool>>(result_s, isWrappedInApiResult: true) ?? new ApiResult<bool>(false, "An error has occured");

            var ret = new ApiResult<bool>();
            if (result.Success)
            {
                ret.Success = true;
                ret.ErrorString = "";
                ret.Result = true;
            }
            else
            {
                ret.Success = false;
                ret.ErrorString = result.ErrorString;
                // On failure Result is false and only ErrorString is forwarded.
                ret.Result = false;
            }
            return ret;
        }

    }
}
