/*
 * Fetches the account and product list for the current credentials and keeps them in memory until
 * FlushCache, while the other methods pass straight through to the profile service. Each server
 * call blocks on its task's Result, so callers wait for the reply and errors surface as
 * AggregateException. Each cache has its own lock object, so the account and product fetches don't
 * wait on each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
 
namespace SELVILOR.Printer
{
    public class ProfileManager
    {
        private object syncAcct = new object();
        /// <summary>
        /// Null means not loaded; filled by the Account getter and cleared by FlushCache.
        /// </summary>
        private AccountInfo _account = null;

        public AccountInfo Account
        {
            get
            {
                // The lock guards the first fetch and the read, so concurrent first readers make one
                // server call and a flush can't clear the field before it is returned. Callers then
                // share the same instance.
                lock (syncAcct)
                {
                    if (_account == null)
                    {
                        // If the fetch throws, the field stays null and the next read calls the
                        // server again.
                        _account =  FaxInterface.GetAccountInfo(AppState.AppAuth.User, AppState.AppAuth.Pass).Result;
                    }
                    return _account;
                }
            }
        }


        private object syncProd = new object();
        private List<Product> _products = null;

        /// <summary>
        /// Fax-to-email products are replaced by a merge with their detail record, one extra server
        /// call per such product; other types are kept as returned. The lock is held across all
        /// these calls, so other readers wait until the list is complete.
        /// </summary>
        public List<Product> Products
        {
            get
            {
                lock (syncProd)
                {
                    if (_products == null)
                    {
                        // The field is assigned once the fetch is done, so a call below that throws
                        // leaves it null and the next read tries again.
                        var fetched = new List<Product>();
                        List<Product> prods = FaxInterface.GetProductList(AppState.AppAuth.User, AppState.AppAuth.Pass).Result;
                        foreach (Product p in prods)
                        {
                            if (p.ProductType == ProductType.FaxToEmail)
                            {
                                Product detail = FaxInterface.GetF2EProductDetail(AppState.AppAuth.User, AppState.AppAuth.Pass, p.Id).Result;
                                fetched.Add(p.GetMergedProduct(detail));
                            }
                            else
                            {
                                fetched.Add(p);
                            }
                        }
                        _products = fetched;
                    }
                    return _products;
                }
            }
        }
        
        /// <summary>
        /// Returns null when no cached product has that id; the first call loads the list.
        /// </summary>
        public Product GetProduct(Guid id)
        {
            return this.Products.FirstOrDefault(i => i.Id == id);
        }

        public List<Product> F2EProducts
        {
            get
            {
                return this.GetProductsBy(ProductType.FaxToEmail);
            }
        }
        
        /// <summary>
        /// ProductType.None acts as a wildcard and returns every product; the result is a new list,
        /// so changing it leaves the cache alone.
        /// </summary>
        public List<Product> GetProductsBy(ProductType type)
        {
            return this.Products.Where(i => i.ProductType == type || type == ProductType.None).ToList();
        }
        public List<FaxDest> GetFaxRecievers(string username, string password, Guid productId)
        {
            var result = ProfileInterface.GetFaxDestinations(username, password, productId);
            return result.Result;
        }
        public bool SetFaxRecievers(string username, string password, Guid productId, List<FaxDest> receivers)
        { 
            var result = ProfileInterface.SetFaxDestinations(username, password, productId, receivers);
            return result.Result;
        }
        /// <summary>
        /// The receiver is removed from the caller's list before saving, so that list is changed
        /// even if the save fails, and the whole remaining list is sent.
        /// </summary>
        public bool DeleteFaxReciever(string username, string password, Guid productId, List<FaxDest> receivers, FaxDest receiver)
        {
            receivers.Remove(receiver);
            return SetFaxRecievers(username, password, productId, receivers);
        }
        public List<AllowedSender> GetAllowedSenders(string username, string password, Guid productId)
        {
            var result = ProfileInterface.GetAllowedSenderList(username, password, productId);
            return result.Result;
        }
        public bool SetAllowedSenders(string username, string password, Guid productId, List<AllowedSender> senders)
        {
            var result = ProfileInterface.SetAllowedSenders(username, password, productId, senders);
            return result.Result;
        }
        /// <summary>
        /// Works like DeleteFaxReciever: the caller's list is edited first, then sent in full.
        /// </summary>
        public bool DeleteAllowedSender(string username, string password, Guid productId, List<AllowedSender> senders, AllowedSender sender)
        {
            senders.Remove(sender);
            return SetAllowedSenders(username, password, productId, senders);
        }
        public bool CheckAllowedSender(string sender)
        {
            var result = ProfileInterface.CheckAllowedSender(sender);
            return result.Result;
        }
      
        public bool SetProductFaxingInfo(string username, string password, Product prod)
        {
            var result = ProfileInterface.SetProductInfo(username, password, prod);
            return result.Result;
        }

        public bool SetAccountInfo(string username, string password, AccountInfo acct)
        {
            var result = ProfileInterface.SetAccountInfo(username, password, acct);
            return result.Result;
        }
        public List<AllowedSender> GetProductDetail(string username, string password, Guid productId)
        {
            var result = ProfileInterface.GetAllowedSenderList(username, password, productId);
            return result.Result;
        }

        /// <summary>
        /// Each field is cleared under its own lock, so a getter already inside returns the old
        /// value and the next read fetches again.
        /// </summary>
        public void FlushCache()
        {
            lock (syncAcct) _account = null;
            lock (syncProd) _products = null;
        }
    }
}
