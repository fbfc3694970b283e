/*
 * The wire form of a cover page. FaxCoverPage shares its FileContents array rather than copying
 * it.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class FaxCoverPageItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] FileContents { get; set; }
    }
}
