/*
 * Holds the outcome of a document operation (its files, status and error text) and the id plus
 * optional server number returned when an operation starts.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class DocumentOperationResult
    {
        public List<FileItem> Result { get; set; }
        public DocumentOperationStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }
    public class DocumentOperationStartResult
    {
        public int? ServerUsed;
        public System.Guid Id;
    }
}
