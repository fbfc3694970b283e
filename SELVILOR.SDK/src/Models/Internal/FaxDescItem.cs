/*
 * The wire form of a fax description. It inherits Id from FaxIdItem, so a FaxDescItem can be
 * passed where a FaxIdItem is expected.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class FaxDescItem : FaxIdItem
    {
        public Guid ProductId { get; set; }
        public Direction Direction { get; set; }
        public string FaxNumber { get; set; }
        public int PageCount { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string Url { get; set; }
    }
}
