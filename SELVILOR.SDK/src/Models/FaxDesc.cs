using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// One fax as the service describes it. Url holds the download address or token when one was
    /// asked for.
    /// </summary>
    [Serializable]
    public class FaxDesc : IFaxId
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public Direction Direction { get; set; }
        public string FaxNumber { get; set; }
        public int PageCount { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string Url { get; set; }

        public FaxDesc()
        {
        }

        public FaxDesc(FaxDescItem item)
        {
            Id = item.Id;
            ProductId = item.ProductId;
            Direction = item.Direction;
            FaxNumber = item.FaxNumber;
            PageCount = item.PageCount;
            CreatedUtc = item.CreatedUtc;
            Url = item.Url;
        }

        /// <summary>
        /// Only the id is sent.
        /// </summary>
        public static FaxIdItem ToFaxIdItem(IFaxId item)
        {
            return new FaxIdItem { Id = item.Id };
        }

        /// <summary>
        /// Null in, null out.
        /// </summary>
        public static List<FaxIdItem> ToFaxIdItemList(List<IFaxId> items)
        {
            return items?.Select(ToFaxIdItem).ToList();
        }
    }
}
