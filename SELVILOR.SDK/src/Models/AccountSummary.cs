/*
 * Plain data carriers for accounts: monthly page and billing totals with per-product summaries. It
 * also holds a Box folder and a Box credential pair, each converting to and from a GenericItem of
 * named values, and a customer message built from a CustomerMessageItem.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class AccountSummary
    {
        public DateTime? ContractExpiration { get; set; }
        public int PreviousMonthInPages { get; set; }
        public int PreviousMonthOutPages { get; set; }
        public int PreviousMonthPages { get; set; }
        public decimal? LastBillingAmount { get; set; }
        public int CurrentMonthInPages { get; set; }
        public int CurrentMonthOutPages { get; set; }
        public int CurrentMonthPages { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new summary has a usable Products collection unless it is
        /// set to null.
        /// </summary>
        public List<ProductSummary> Products { get; set; } = new List<ProductSummary>();

    }
    public class BoxDotComFolder
    {
        public string Name;
        public string FolderId;
        public string ParentFolderId;
        public BoxDotComFolder() { }

        /// <summary>
        /// Reads each field by name with an empty-string default, passing the same trailing flag
        /// that ToGenericItem uses when writing.
        /// </summary>
        internal BoxDotComFolder(GenericItem folder)
        {
            Name = folder.GetNamedValue("Name", "", true);
            FolderId = folder.GetNamedValue("FolderId", "", true);
            ParentFolderId = folder.GetNamedValue("ParentFolderId", "", true);
        }
        /// <summary>
        /// The three key names here must stay the same as in the constructor, or a round trip
        /// through GenericItem loses the folder's values.
        /// </summary>
        internal GenericItem ToGenericItem()
        {
            var item = new GenericItem() { ItemTypeName = "BoxDotComFolder"}; 
            item.SetNamedValue("Name", Name, true);
            item.SetNamedValue("FolderId", FolderId, true);
            item.SetNamedValue("ParentFolderId", ParentFolderId, true);
            return item;
        }
    }
    public class BoxDotComCred
    {
        public string ClientId;
        public string ClientSecret;
        public string EnterpriseId;
        public BoxDotComCred() { }
        /// <summary>
        /// Uses the same named-value mapping as BoxDotComFolder, applied to the client id, secret
        /// and enterprise id.
        /// </summary>
        internal BoxDotComCred(GenericItem cred)
        {
            ClientId = cred.GetNamedValue("ClientId", "", true);
            ClientSecret = cred.GetNamedValue("ClientSecret", "", true);
            EnterpriseId = cred.GetNamedValue("EnterpriseId", "", true);
        }
        internal GenericItem ToGenericItem()
        {
            var item = new GenericItem() { ItemTypeName = "BoxDotComCred" }; 
            item.SetNamedValue("ClientId", ClientId, true);
            item.SetNamedValue("ClientSecret", ClientSecret, true);
            item.SetNamedValue("EnterpriseId", EnterpriseId, true);
            return item;
        }
    }
    public class CustomerMessage
    {
        /// <summary>
        /// Null until set from a CustomerMessageItem; the parameterless constructor leaves it null.
        /// </summary>
        public Guid? Id = null;
        public string Type { get; set; }
        public DateTime MessageUTC { get; set; }
        public DateTime ExpiresUTC { get; set; }
        public string Subject { get; set; }
        public string HtmlContent { get; set; }
        public string TextContent { get; set; }
        public MessageState MessageState { get; set; }
        public MessagePriority MessagePriority { get; set; }

        public CustomerMessage() { }
        /// <summary>
        /// State and priority are parsed from text, ignoring case. A null string, or one that names
        /// no member, makes Enum.Parse throw, so the constructor fails instead of defaulting.
        /// </summary>
        internal CustomerMessage(CustomerMessageItem msg)
        {
            Id = msg.Id;
            Type = msg.Type;
            MessageUTC = msg.MessageUTC;
            ExpiresUTC = msg.ExpiresUTC;
            Subject = msg.Subject;
            HtmlContent = msg.HtmlContent;
            TextContent = msg.TextContent;
            MessageState = (MessageState)Enum.Parse(typeof(MessageState), msg.MessageState, true);
            MessagePriority = (MessagePriority)Enum.Parse(typeof(MessagePriority), msg.MessagePriority, true);
        }
    }
}
