using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A login with its ACLs. A null ACL list stays null both ways (logins fetched with ACLs
    /// suppressed).
    /// </summary>
    [Serializable]
    public class LoginInfo
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public string DigitPassWord { get; set; }
        public string NameId { get; set; }
        public List<LoginACL> AclList { get; set; }

        public LoginInfo()
        {
        }

        /// <summary>
        /// A null item throws.
        /// </summary>
        public LoginInfo(LoginInfoItem item)
        {
            Id = item.Id;
            UserName = item.UserName;
            PassWord = item.PassWord;
            DigitPassWord = item.DigitPassWord;
            NameId = item.NameId;
            AclList = item.AclList?.Select(x => new LoginACL(x)).ToList();
        }

        public LoginInfoItem ToLoginInfoItem()
        {
            return new LoginInfoItem
            {
                Id = Id,
                UserName = UserName,
                PassWord = PassWord,
                DigitPassWord = DigitPassWord,
                NameId = NameId,
                AclList = AclList?.Select(x => x.ToLoginACLItem()).ToList()
            };
        }
    }

    public static class LoginInfoExtensions
    {
        /// <summary>
        /// Null in, null out.
        /// </summary>
        public static LoginInfo ToLoginInfo(this LoginInfoItem item)
        {
            return item == null ? null : new LoginInfo(item);
        }
    }
}
