/*
 * Public copy of ApiKeyInfoItem. The constructor takes over its id, name, secret and optional UTC
 * expiry field by field and wraps each ACL entry in a LoginACL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class ApiKeyInfo
    {
        public Guid Id;
        public string Name;
        public string Secret;
        public DateTime? ExpirationUtc;

        public List<LoginACL> Acls;

        public ApiKeyInfo()
        {
        }

        public ApiKeyInfo(SELVILOR.SDK.Models.Internal.ApiKeyInfoItem apiKeyInfo)
        {
            Id = apiKeyInfo.Id;
            Name = apiKeyInfo.Name;
            Secret = apiKeyInfo.Secret;
            ExpirationUtc = apiKeyInfo.ExpirationUtc;

            // A null Acls list stays null instead of becoming empty.
            Acls = apiKeyInfo.Acls?.Select(x => new LoginACL(x)).ToList();
        }
    }
}
