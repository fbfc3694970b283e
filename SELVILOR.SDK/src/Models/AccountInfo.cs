/*
 * AccountInfo is what callers use and AccountItem is what goes over the wire. The extension
 * methods copy AccountId and Name from one to the other, in either direction.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class AccountInfo
    {
        public Guid AccountId { get; set; }
        public string Name { get; set; }
    }

    public static class AccountInfoExtensions
    {
        /// <summary>
        /// Null in, null out, both ways.
        /// </summary>
        public static AccountInfo ToAccountInfo(this AccountItem obj)
        {
            if (obj == null) { return null; }

            // A new object is built on each call, so later edits to the result do not reach the
            // source item.
            return new AccountInfo { AccountId = obj.AccountId, Name = obj.Name };
        }

        public static AccountItem ToAccountItem(this AccountInfo obj)
        {
            if (obj == null) { return null; }

            return new AccountItem { AccountId = obj.AccountId, Name = obj.Name };
        }
    }
}
