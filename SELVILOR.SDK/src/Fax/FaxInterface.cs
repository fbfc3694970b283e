/*
 * Every method takes one path: it calls the matching FaxInterfaceRaw method with the same
 * arguments, then hands the reply string to Helper.ProcessResults or ProcessResultList. Where a
 * model type is needed, it also passes a lambda that builds the public model from the internal
 * item. Calls whose Result is a string or a FaxFileInfo pass no mapper. No state is kept here. The
 * URL, application type and timeout are statics on FaxInterfaceRaw, so RestUrlTemplate must be
 * set, here or there, before the first call.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Fax.Internal;
using SELVILOR.SDK.Mgt.Helpers;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Fax
{
    /// <summary>
    /// Typed front end over FaxInterfaceRaw: each call converts the raw JSON reply into an
    /// ApiResult holding the public model types.
    /// </summary>
    public static class FaxInterface
    {
        /// <summary>
        /// Forwards to FaxInterfaceRaw, so setting it changes the URL used by both classes.
        /// </summary>
        public static string RestUrlTemplate
        {
            get { return FaxInterfaceRaw.RestUrlTemplate; }
            set { FaxInterfaceRaw.RestUrlTemplate = value; }
        }

        /// <summary>
        /// Sends no credentials; the Result is the text the service echoes.
        /// </summary>
        public static ApiResult<string> Ping(string pingString)
        {
            return Helper.ProcessResults<string>(FaxInterfaceRaw.Ping(pingString));
        }

        /// <summary>
        /// Posts Username and Password; a non-null productId is also posted as ProductId.
        /// </summary>
        public static ApiResult<string> Authenticate(string username, string password, Guid? productId = null)
        {
            return Helper.ProcessResults<string>(FaxInterfaceRaw.Authenticate(username, password, productId));
        }

        /// <summary>
        /// The key-based overload posts ApiKey instead of Username and Password.
        /// </summary>
        public static ApiResult<string> Authenticate(string apiKey, Guid? productId = null)
        {
            return Helper.ProcessResults<string>(FaxInterfaceRaw.Authenticate(apiKey, productId));
        }

        public static ApiResult<LoginInfo> GetLoginInfo(string username, string password)
        {
            // The LoginInfoItem in the reply is passed to the LoginInfo constructor.
            return Helper.ProcessResults<LoginInfo, LoginInfoItem>(FaxInterfaceRaw.GetLoginInfo(username, password), i => new LoginInfo(i));
        }

        public static ApiResult<User> GetUserProfile(string username, string password, Guid? productId)
        {
            return Helper.ProcessResults<User, UserItem>(FaxInterfaceRaw.GetUserProfile(username, password, productId), i => new User(i));
        }

        public static ApiResult<List<Product>> GetProductList(string username, string password)
        {
            // ProcessResultList maps each ProductItem in the reply list through the lambda into a
            // Product.
            return Helper.ProcessResultList<Product, ProductItem>(FaxInterfaceRaw.GetProductList(username, password), i => new Product(i));
        }

        public static ApiResult<AccountInfo> GetAccountInfo(string username, string password)
        {
            // The item's own ToAccountInfo method builds the model here, not a constructor.
            return Helper.ProcessResults<AccountInfo, AccountItem>(FaxInterfaceRaw.GetAccountInfo(username, password), i => i.ToAccountInfo());
        }

        public static ApiResult<Product> GetF2EProductDetail(string username, string password, Guid productId)
        {
            // The reply uses its own F2EProductItem type but maps to the same Product model as
            // GetProductList.
            return Helper.ProcessResults<Product, F2EProductItem>(FaxInterfaceRaw.GetF2EProductDetail(username, password, productId), i => new Product(i));
        }

        public static ApiResult<List<Contact>> GetContactList(string username, string password, Guid? productId)
        {
            // Scoped by productId when one is given; GetAllContactList posts no product at all.
            return Helper.ProcessResultList<Contact, ContactItem>(FaxInterfaceRaw.GetContactList(username, password, productId), i => new Contact(i));
        }

        public static ApiResult<List<Contact>> GetAllContactList(string username, string password)
        {
            return Helper.ProcessResultList<Contact, ContactItem>(FaxInterfaceRaw.GetAllContactList(username, password), i => new Contact(i));
        }

        /// <summary>
        /// Converts one document to fax pages in the given format.
        /// </summary>
        public static ApiResult<FaxFileInfo> ConvertToFaxDocument(string username, string password, FileDetail file, string faxQuality, FileFormat format)
        {
            // Only the bytes and file name of file are sent, so file must not be null.
            return Helper.ProcessResults<FaxFileInfo>(
                FaxInterfaceRaw.ConvertToFaxDocument(username, password, file.FileContents, file.Filename, faxQuality, format));
        }

        /// <summary>
        /// Sends the files (local paths) to the numbers; the Result is the job id. names runs in
        /// step with numbers.
        /// </summary>
        public static ApiResult<string> SendFax(string username, string password, Guid productId, List<string> numbers, List<string> files,
            string csid, string ani, DateTime? startDateUtc, string faxQuality, string jobName, string header, string billingCode,
            string feedbackEmail, string coverPageName, List<string> names)
        {
            // The raw call reads each file path from disk before posting. A missing file throws
            // there instead of coming back as a failed ApiResult.
            return Helper.ProcessResults<string>(FaxInterfaceRaw.SendFax(username, password, productId, numbers, files, csid, ani,
                startDateUtc, faxQuality, jobName, header, billingCode, feedbackEmail, coverPageName, names));
        }
    }
}
