using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// One page of a paged search: PageNumber counts from 1, TotalItems counts every match.
    /// </summary>
    [Serializable]
    public class Page<T>
    {
        public int PageNumber { get; set; }
        public int ItemsPerPage { get; set; }
        public int TotalItems { get; set; }
        public List<T> Items { get; set; }
    }

    public static class PageExtensions
    {
        /// <summary>
        /// Keeps the paging and converts the items. A null item list stays null.
        /// </summary>
        public static Page<Contact> ToContactPage(this Page<ContactItem> p)
        {
            return new Page<Contact> { PageNumber = p.PageNumber, ItemsPerPage = p.ItemsPerPage, TotalItems = p.TotalItems, Items = p.Items?.Select(x => new Contact(x)).ToList() };
        }

        public static Page<LoginInfo> ToLoginInfoPage(this Page<LoginInfoItem> p)
        {
            return new Page<LoginInfo> { PageNumber = p.PageNumber, ItemsPerPage = p.ItemsPerPage, TotalItems = p.TotalItems, Items = p.Items?.Select(x => new LoginInfo(x)).ToList() };
        }
    }
}
