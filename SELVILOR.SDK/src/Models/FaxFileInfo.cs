using System;
using System.Collections.Generic;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// A document converted for faxing: its pages as files of one format.
    /// </summary>
    [Serializable]
    public class FaxFileInfo
    {
        public FileFormat FileFormat { get; set; }
        public int PageCount { get; set; }
        public List<FileDetail> FaxFiles { get; set; }
    }
}
