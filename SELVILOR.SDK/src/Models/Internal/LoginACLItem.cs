/*
 * The wire form of one ACL entry. LoginACL copies all seven fields both ways, and LoginId is
 * nullable on both sides.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class LoginACLItem
    {
        public Guid Id { get; set; }
        public Guid? LoginId { get; set; }
        public Guid EntityId { get; set; }
        public ACLType ACLType { get; set; }
        public UserRoleLevel UserRoleLevel { get; set; }
        public bool Inherited { get; set; }
        public Guid SrcAclId { get; set; }
    }
}
