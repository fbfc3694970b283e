/*
 * Loads products, logins and fax cover pages into a BulkData holder through ProfileInterface and
 * SecurityInterface, using the stored credentials, with the LoadOptions flags picking which loads
 * run. Start calls start_Sync either on the calling thread or on a new thread. start_Sync runs the
 * selected loads in a fixed order (products, logins, cover pages), records the times, marks the
 * load complete and then invokes the callbacks. Products and logins are fetched by first getting
 * an id list and then requesting the records in batches. The static BulkLoaderInst holds the
 * latest instance, and the Start_ factories refuse a new load while that instance is unfinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Mgt
{
    public class BulkData
    {
        public List<Product>        Products        { get; internal set; } = new List<Product>();
        public List<LoginInfo>      Logins          { get; internal set; } = new List<LoginInfo>();
        public List<FaxCoverPage>   CoverPages      { get; internal set; } = new List<FaxCoverPage>();
    }

    public class BulkLoader
    {
        public static BulkLoader BulkLoaderInst { get; private set; }
        /// <summary>
        /// Returns null while the current instance is still loading; otherwise it replaces
        /// BulkLoaderInst and returns at once, while loading goes on in a new thread.
        /// </summary>
        public static BulkLoader Start_Async(string user, string pass, LoadOptions loadOptions = LoadOptions.AllNoAcls, Action<BulkLoader> callback = null)
        {
            if (BulkLoaderInst != null && !BulkLoaderInst.LoadComplete)
                return null;

            BulkLoaderInst = new BulkLoader(user, pass, loadOptions, callback, true);
            return BulkLoaderInst;
        }
        /// <summary>
        /// Same guard as Start_Async, but the constructor runs the whole load first, so the
        /// callback has already fired when this returns.
        /// </summary>
        public static BulkLoader Start_Sync(string user, string pass, LoadOptions loadOptions = LoadOptions.AllNoAcls, Action<BulkLoader> callback = null)
        {
            if (BulkLoaderInst != null && !BulkLoaderInst.LoadComplete)
                return null;

            BulkLoaderInst = new BulkLoader(user, pass, loadOptions, callback, false);
            return BulkLoaderInst;
        }

        public string user { get; private set; }
        public string pass { get; private set; }

        public LoadOptions LoadOptions { get; private set; }

        public DateTime StartUtc { get; private set; }
        public DateTime EndUtc { get; private set; }

        bool async { get; set; } = false;
        List<Action<BulkLoader>> callbacks = new List<Action<BulkLoader>>();

        public BulkData Data { get; private set; } = new BulkData();

        public bool LoadComplete { get; private set; } = false;
        /// <summary>
        /// Starts true and is only ever set to false by a failing loader, so a completed load that
        /// is still true means every selected load succeeded.
        /// </summary>
        public bool LoadSuccess { get; private set; } = true;
        public string LoadStatus { get; private set; } = "";
        public string LoadErr { get; private set; } = "";

        /// <summary>
        /// Only the callback given here is registered. With autostart false, nothing loads until
        /// Start is called.
        /// </summary>
        public BulkLoader(string user, string pass, LoadOptions loadOptions = LoadOptions.AllNoAcls, Action<BulkLoader> callback = null, bool async = false, bool autostart = true)
        {
            this.user = user;
            this.pass = pass;
            this.LoadOptions = loadOptions;
            this.async = async;

            if (callback != null)
            {
                callbacks.Add(callback);
            }

            if (autostart)
                Start();
        }

        public void Start()
        {
            if (async)
                start_Async();
            else
                start_Sync();
        }

        void start_Async()
        {
            ThreadStart ts = new ThreadStart(start_Sync);
            Thread t = new Thread(ts);
            // A foreground thread keeps the process alive until the load finishes.
            t.IsBackground = false;
            t.Start();
        }

        void start_Sync()
        {
            StartUtc = DateTime.UtcNow;

            // A failing loader only returns from itself, so the loaders after it still run.
            if ((LoadOptions & LoadOptions.LoadProducts) == LoadOptions.LoadProducts)         load_Products();
            if ((LoadOptions & LoadOptions.LoadLogins) == LoadOptions.LoadLogins)           load_Logins();
            if ((LoadOptions & LoadOptions.LoadCoverPages) == LoadOptions.LoadCoverPages)       load_CoverPages();

            EndUtc = DateTime.UtcNow;
            // Set even when a loader failed, so callers must check LoadSuccess and LoadErr as
            // well. In async mode the callbacks run on the loading thread.
            LoadComplete = true;
            LoadStatus = "Cache Loading Complete.";

            if (callbacks != null && callbacks.Count > 0)
                callbacks.ForEach(i => i.Invoke(this));
        }

        void load_Products()
        {
            LoadStatus = "Loading Products";
            List<Guid> productIdList = null;
            var getProductIdList = ProfileInterface.GetProductIdList(user, pass);
            if (getProductIdList.Success) { productIdList = getProductIdList.Result; LoadStatus = string.Format("Loading {0} Products", productIdList.Count); }
            else { LoadSuccess = false; LoadStatus = LoadErr = getProductIdList.ErrorString + " During Load Products."; return; }

            int productCount = productIdList.Count;
            // The id list returned by the call is consumed in place. With 250 ids and a step of
            // 100, the batches are 100, 100 and 50, and the loop ends when the list is empty.
            while (productIdList.Count > 0)
            {
                var take = Math.Min(ProductLoadStep, productIdList.Count);
                var procList = productIdList.Take(take).ToList();
                productIdList.RemoveRange(0, take);

                var getProductList = ProfileInterface.GetProductList(user, pass, procList);
                if (getProductList.Success)
                {
                    Data.Products.AddRange(getProductList.Result);
                    LoadStatus = string.Format("Loaded {0} of {1} Products", Data.Products.Count, productCount);
                }
                else
                {
                    // Batches loaded before the failure stay in Data.Products.
                    LoadSuccess = false; LoadStatus = LoadErr = getProductList.ErrorString + " During Load Products."; return;
                } 
            }
        }

        void load_Logins()
        {
            // The SuppressAcls flag is passed to every GetLogins batch call.
            var suppressAcls = (LoadOptions & LoadOptions.SuppressAcls) == LoadOptions.SuppressAcls;

            List<Guid> loginIdList = null;
            var getLoginIdList = SecurityInterface.GetLoginIdList(user, pass);
            if (getLoginIdList.Success) { loginIdList = getLoginIdList.Result; LoadStatus = string.Format("Loading {0} Logins", loginIdList.Count); }
            else { LoadSuccess = false; LoadStatus = LoadErr = getLoginIdList.ErrorString + " During Load Logins."; return; }

            int loginCount = loginIdList.Count;
            while (loginIdList.Count > 0)
            {
                var take = Math.Min(LoginLoadStep, loginIdList.Count);
                var loginList = loginIdList.Take(take).ToList();
                loginIdList.RemoveRange(0, take);

                var getLogins = SecurityInterface.GetLogins(user, pass, loginList, suppressAcls);
                if (getLogins.Success)
                {
                    Data.Logins.AddRange(getLogins.Result);
                    LoadStatus = string.Format("Loaded {0} of {1} Logins", Data.Logins.Count, loginCount);
                }
                else
                {
                    LoadSuccess = false; LoadStatus = LoadErr = getLogins.ErrorString + " During Load Logins."; return;
                }
            }
        }

        void load_CoverPages()
        {
            LoadStatus = "Loading Cover Pages";
            var getCoverPages = ProfileInterface.GetFaxCoverPages(user, pass);
            if (getCoverPages.Success)
            {
                // Replaces the list rather than appending, unlike the product and login loads.
                Data.CoverPages = getCoverPages.Result;
                LoadStatus = string.Format("Loaded {0} Cover Pages", Data.CoverPages.Count);
            }
            else
            {
                LoadSuccess = false; LoadStatus = LoadErr = getCoverPages.ErrorString + " During Load Cover Pages.";
            }
        }

        /// <summary>
        /// Static, so every instance shares these values. They are read on each loop pass, so a
        /// change takes effect from the next batch.
        /// </summary>
        public static int ProductLoadStep = 100;
        public static int LoginLoadStep = 100;
    }
}
