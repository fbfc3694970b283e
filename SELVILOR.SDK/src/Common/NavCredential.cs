/*
 * Holds a user name, password, page and optional product id together with a UTC expiry, and turns
 * them into one encoded string and back through Hide and UnHide. The Hidden property stores each
 * field under a one-letter key, and the string constructor reads the same keys back. A credential
 * therefore survives a round trip only while both sides agree on those keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Reflection;

namespace SELVILOR.SDK.Common
{
    public class NavCredential
    {
        public NavCredential(string user, string pass, string page, int expireMin = 120, Guid? prodId=null)
        {
            User = user;
            Pass = pass;
            Page = page;
            // Expiry is fixed when the credential is built: with the default of 120, IsExpired
            // turns true two hours after construction.
            ExpiresUtc = DateTime.UtcNow.AddMinutes(expireMin);
            ProdId = prodId;

        }
        public NavCredential(string hidden)
        {
            // Each key is read in its own try, so a missing or unparsable entry leaves that field
            // at its initializer value instead of failing the whole constructor.
            var h = Obfuscation.UnHide(hidden);
            try { User = h["u"]; } catch { }
            try { Pass = h["p"]; } catch { }
            try { Page = h["g"]; } catch { }
            try { ExpiresUtc = new DateTime(Convert.ToInt64(h["x"]), DateTimeKind.Utc); } catch { }
            try { ProdId = new Guid(h["i"]); } catch { }

        }
        public string Hidden
        {
            get
            {
                var h = new Dictionary<string, string>();
                try { h.Add("x", ExpiresUtc.Ticks.ToString()); } catch { };
                try { h.Add("u", User); } catch { };
                try { h.Add("p", Pass); } catch { };
                try { h.Add("g", Page); } catch { };
                try { h.Add("i", ProdId.ToString()); } catch { };
                return Obfuscation.Hide(h);
            }
        }
        public string User = "";
        public string Pass = "";
        public string Page = "";
        public DateTime ExpiresUtc = DateTime.UtcNow;
        public Guid? ProdId = null;
        public bool IsExpired
        {
            get { return DateTime.UtcNow > ExpiresUtc; }
        }

    }

}
