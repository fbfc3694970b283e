using System;
using System.Collections.Generic;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// A null AclList means the ACLs were not loaded.
    /// </summary>
    [Serializable]
    public class LoginInfoItem
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string DigitPassWord { get; set; }
        public string NameId { get; set; }
        public List<LoginACLItem> AclList { get; set; }
    }
}
