/*
 * Keeps the account's logins in a lazily fetched cache and derives from it a list of per-product
 * permission entries. Create, save and delete calls go to the security service first and, only on
 * success, patch both caches so they stay in step without a refetch. Password changes update the
 * stored credentials when they concern the signed-in user, so later calls use the new password.
 * FlushCache drops both caches and the next read rebuilds them.
 */
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;

namespace SELVILOR.Printer
{
    public class SecurityManager
    {
        private object syncLogins = new object();
        private List<LoginInfo> _loginInfos = null;

        /// <summary>
        /// Fetched once under syncLogins; the returned list is the cache itself, so edits by
        /// callers change it.
        /// </summary>
        public List<LoginInfo> Logins
        {
            get
            {
                lock (syncLogins)
                {
                    if (_loginInfos == null)
                    {
                        _loginInfos = SecurityInterface.GetLogins(AppState.AppAuth.User, AppState.AppAuth.Pass).Result;
                    }
                    return _loginInfos;
                }
            }
        }

     
        private List<AclItem> _permissions = null;
        /// <summary>
        /// Built from Logins on first read, one entry per ACL whose product resolves. This getter
        /// takes no lock.
        /// </summary>
        public List<AclItem> Permissions
        {
            get
            {
                if (_permissions == null)
                {
                    // The field is set before the loop, so the Permissions read inside the loop
                    // returns this same list instead of starting another build.
                    _permissions = new List<AclItem>();
                    foreach (LoginInfo login in Logins)
                    {
                        Permissions.AddRange(CreatePermissions(login));
                    }
                }
                return _permissions;
            }
        }
        private List<AclItem> RemovePermissions(LoginInfo login)
        {
            // Matching entries are copied before removal, so the caller gets what was dropped.
            var items = Permissions.Where(i => i.Login.Id == login.Id).ToList();
            Permissions.RemoveAll(i => i.Login.Id == login.Id);
            return items;
        }
        /// <summary>
        /// ACLs whose product can't be resolved produce no entry.
        /// </summary>
        private List<AclItem> CreatePermissions(LoginInfo login)
        {
            List<AclItem> perms = new List<AclItem>();
            foreach (var acl in login.AclList)
            {
                Product product = acl.GetProduct();
                if (product == null)
                    continue;

                AclItem p = new AclItem(login, acl, product, AclItem.AspectType.Product);
                perms.Add(p);
            }
            return perms;
        }

        public ApiResult<LoginInfo> CreateLogin(LoginInfo login)
        {
            ApiResult<LoginInfo> result = SecurityInterface.CreateLogin(AppState.AppAuth.User, AppState.AppAuth.Pass, login);
            if (result.Success)
            {
                // A cache not read yet stays null; its first read fetches the new login with the rest.
                _loginInfos?.Add(result.Result);
                _permissions?.AddRange(CreatePermissions(result.Result));
            }
            return result;
        }
        /// <summary>
        /// Replaces the cached login with the copy the server returns and rebuilds its permission
        /// entries. Unlike CreateLogin it writes to both caches without null checks, so both must
        /// have been read first.
        /// </summary>
        public ApiResult<LoginInfo> SaveLogin(LoginInfo login)
        {
            ApiResult<LoginInfo> result = SecurityInterface.SetLogin(AppState.AppAuth.User, AppState.AppAuth.Pass, login);
            if (result.Success)
            {
                var orig = this.GetLogin(login.Id);
                _loginInfos.Remove(orig);
                _loginInfos.Add(result.Result);
                 
                RemovePermissions(orig);
                _permissions.AddRange(CreatePermissions(result.Result));
            }
            return result;
        }
        public ApiResult<bool> DeleteLogin(LoginInfo login)
        {
            ApiResult<bool> result = SecurityInterface.DeleteLogin(AppState.AppAuth.User, AppState.AppAuth.Pass, login);
            if (result.Success)
            {
                var orig = this.GetLogin(login.Id);
                _loginInfos.Remove(orig);

                RemovePermissions(orig);
            }
            return result;
        }
        /// <summary>
        /// Only product ACLs touch the caches: the login is swapped for the server's returned copy
        /// and its permission entries are rebuilt from that copy's ACL list, with both caches read
        /// beforehand. Other ACL types leave the caches as they were.
        /// </summary>
        public ApiResult<LoginInfo> CreateAcl(LoginACL acl)
        {
            ApiResult<LoginInfo> result = SecurityInterface.CreateAcl(AppState.AppAuth.User, AppState.AppAuth.Pass, acl);
            if (result.Success)
            {
                if (acl.ACLType == ACLType.Product)
                {
                    LoginInfo login = this.GetLogin(acl.LoginId.Value);
                    Product p = AppState.ProfileManager.GetProduct(acl.EntityId);

                    _loginInfos.Remove(login);
                    _loginInfos.Add(result.Result);
                
                    RemovePermissions(result.Result);
                    _permissions.AddRange(CreatePermissions(result.Result));
                }
            }
            return result;
        }
        /// <summary>
        /// Mirrors CreateAcl: the returned login replaces the cached one and its entries are
        /// rebuilt, which drops the entry for the removed ACL.
        /// </summary>
        public ApiResult<LoginInfo> DeleteAcl(LoginACL acl)
        {
            ApiResult<LoginInfo> result = SecurityInterface.DeleteAcl(AppState.AppAuth.User, AppState.AppAuth.Pass, acl);
            if (result.Success)
            {
                if (acl.ACLType == ACLType.Product)
                {
                    LoginInfo login = this.GetLogin(acl.LoginId.Value);
                    Product p = AppState.ProfileManager.GetProduct(acl.EntityId);

                    _loginInfos.Remove(login);
                    _loginInfos.Add(result.Result);

                    RemovePermissions(result.Result);
                    _permissions.AddRange(CreatePermissions(result.Result));
                } 
            }
            return result;
        }

        /// <summary>
        /// Returns the service's Result value; the stored password changes only when Success is
        /// set.
        /// </summary>
        public bool SetMyPassword(string newPassword)
        {
            var result = SecurityInterface.SetMyPassword(AppState.AppAuth.User, AppState.AppAuth.Pass, newPassword);
            if (result.Success)
            {
                // Update out own credentials
                AppState.AppAuth.Pass = newPassword;
            }
            return result.Result;
        }
        public bool SetUsersPassword(LoginInfo info)
        {
            var result = SecurityInterface.SetUsersPassword(AppState.AppAuth.User, AppState.AppAuth.Pass, info);
            if (result.Success && AppState.AppAuth.User == info.UserName)
            {
                // Update out own credentials
                AppState.AppAuth.Pass = info.PassWord;
            }
            return result.Result;
        }
        private LoginInfo GetLogin(System.Guid id)
        {
            return Logins.FirstOrDefault(i => i.Id == id);
        }
        /// <summary>
        /// Only the login list is cleared under the lock; the permissions field is cleared outside
        /// it.
        /// </summary>
        public void FlushCache()
        {
            lock (syncLogins) _loginInfos = null;
            _permissions = null;
        }
    }
}
