/*
 * The wire form of an account, copied field for field by AccountInfo.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class AccountItem
    {
        public Guid AccountId { get; set; }
        public string Name { get; set; }
    }
}
