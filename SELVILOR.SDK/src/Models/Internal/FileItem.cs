/*
 * The wire form of a file. FileDetail's extension methods convert to and from it and clone
 * FileContents each way, so neither side shares the array.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class FileItem
    {
        public string ContentDisposition { get; set; }
        public string ContentEncoding { get; set; }
        public int ContentLength { get; set; }
        public string ContentType { get; set; }
        public byte[] FileContents { get; set; }
        public string Filename { get; set; }
        public string LocalPath { get; set; }
        public string Url { get; set; }
    }
}
