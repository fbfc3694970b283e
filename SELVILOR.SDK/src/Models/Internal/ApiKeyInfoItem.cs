/*
 * Internal mirror of ApiKeyInfo, built from it field by field with each ACL turned into a
 * LoginACLItem through ToLoginACLItem, the reverse of ApiKeyInfo's constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class ApiKeyInfoItem
    {
        public Guid Id;
        public string Name;
        public string Secret;
        public DateTime? ExpirationUtc;
        public List<LoginACLItem> Acls;

        public ApiKeyInfoItem()
        {
        }

        public ApiKeyInfoItem(SELVILOR.SDK.Models.ApiKeyInfo apiKeyInfo)
        {
            Id = apiKeyInfo.Id;
            Name = apiKeyInfo.Name;
            Secret = apiKeyInfo.Secret;
            ExpirationUtc = apiKeyInfo.ExpirationUtc;

            // A null Acls list stays null, and the secret is copied as is.
            Acls = apiKeyInfo.Acls?.Select(x => x.ToLoginACLItem()).ToList();
        }
    }
}
