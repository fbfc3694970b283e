/*
 * FileDetail is what callers use for a file payload and FileItem is the wire record. The extension
 * methods copy all eight fields in either direction, and ToFileDetails converts a whole list.
 * FileContents is cloned on each conversion, so each result owns its own array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class FileDetail
    {
        public string ContentDisposition { get; set; }
        public string ContentEncoding { get; set; }
        /// <summary>
        /// Set separately from FileContents. The conversions copy it as given and never recompute
        /// it from the array length, so the two can differ.
        /// </summary>
        public int ContentLength { get; set; }
        public string ContentType { get; set; }
        public byte[] FileContents { get; set; }
        public string Filename { get; set; }
        public string LocalPath { get; set; }
        public string Url { get; set; }
    }

    public static class FileDetailExtensionMethods
    {
        /// <summary>
        /// Null in, null out. The contents are copied, so the two sides never share the array.
        /// </summary>
        public static FileDetail ToFileDetail(this FileItem item)
        {
            // Returns before any field is read, so a null item gives null rather than throwing.
            if (item == null) return null;

            return new FileDetail
            {
                ContentDisposition = item.ContentDisposition,
                ContentEncoding = item.ContentEncoding,
                ContentLength = item.ContentLength,
                ContentType = item.ContentType,
                FileContents = (byte[])item.FileContents?.Clone(),
                Filename = item.Filename,
                LocalPath = item.LocalPath,
                Url = item.Url
            };
        }

        public static List<FileDetail> ToFileDetails(this List<FileItem> items)
        {
            // A null list gives null. A null element becomes a null entry, because ToFileDetail
            // returns null for it, so Count is kept.
            return items?.Select(x => x.ToFileDetail()).ToList();
        }

        /// <summary>
        /// The exact inverse of ToFileDetail.
        /// </summary>
        public static FileItem ToFileItem(this FileDetail d)
        {
            if (d == null) return null;

            // Clone makes a new byte array with the same bytes and returns object, hence the cast.
            // The ?. keeps a null array null instead of throwing.
            return new FileItem
            {
                ContentDisposition = d.ContentDisposition,
                ContentEncoding = d.ContentEncoding,
                ContentLength = d.ContentLength,
                ContentType = d.ContentType,
                FileContents = (byte[])d.FileContents?.Clone(),
                Filename = d.Filename,
                LocalPath = d.LocalPath,
                Url = d.Url
            };
        }
    }
}
