using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// One access right of a login on an entity (EntityId, of kind ACLType). An inherited ACL comes
    /// from SrcAclId and is read-only.
    /// </summary>
    [Serializable]
    public class LoginACL
    {
        public Guid Id { get; set; }
        public Guid? LoginId { get; set; }
        public Guid EntityId { get; set; }
        public ACLType ACLType { get; set; }
        public UserRoleLevel UserRoleLevel { get; set; }
        public bool Inherited { get; set; }
        public Guid SrcAclId { get; set; }

        public LoginACL()
        {
        }

        /// <summary>
        /// A field-by-field copy. A null item throws.
        /// </summary>
        public LoginACL(LoginACLItem item)
        {
            Id = item.Id;
            LoginId = item.LoginId;
            EntityId = item.EntityId;
            ACLType = item.ACLType;
            UserRoleLevel = item.UserRoleLevel;
            Inherited = item.Inherited;
            SrcAclId = item.SrcAclId;
        }

        /// <summary>
        /// The exact inverse of the constructor.
        /// </summary>
        public LoginACLItem ToLoginACLItem()
        {
            return new LoginACLItem
            {
                Id = Id,
                LoginId = LoginId,
                EntityId = EntityId,
                ACLType = ACLType,
                UserRoleLevel = UserRoleLevel,
                Inherited = Inherited,
                SrcAclId = SrcAclId
            };
        }
    }
}
