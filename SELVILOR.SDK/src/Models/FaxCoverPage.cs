/*
 * FaxCoverPage converts to and from the FaxCoverPageItem record, copying Id, Name, Description and
 * FileContents.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A cover page. Description lists leave FileContents empty.
    /// </summary>
    [Serializable]
    public class FaxCoverPage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] FileContents { get; set; }

        public FaxCoverPage()
        {
        }

        public FaxCoverPage(FaxCoverPageItem item)
        {
            Id = item.Id;
            Name = item.Name;
            Description = item.Description;
            // The array is kept by reference, not cloned, so the page and the item share one
            // buffer and an edit to either shows in the other.
            FileContents = item.FileContents;
        }

        public FaxCoverPageItem ToFaxCoverPageItem()
        {
            return new FaxCoverPageItem { Id = Id, Name = Name, Description = Description, FileContents = FileContents };
        }
    }
}
