/*
 * Wraps the raw document-operation calls so callers get typed ApiResult objects instead of
 * response text. Each Start overload forwards its credentials (a username and password, or an API
 * key) and file data to the matching DocumentInterfaceRaw method. DeserializeStartResponse then
 * turns the reply into an operation id plus the server that took it. Each Check overload forwards
 * a work id to the raw check call and parses the reply with ParseDocumentResponse. The work runs
 * in two steps: a Start call yields the id that later Check calls take as workId.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Mgt.Internal;

namespace SELVILOR.SDK.Mgt
{
    public static class DocumentInterface
    {
        /// <summary>
        /// Reads and writes the static value held on DocumentInterfaceRaw, so setting it here
        /// changes it for every caller of either class in the process; AppType below works the same
        /// way.
        /// </summary>
        public static string RestUrlTemplate { get { return DocumentInterfaceRaw.RestUrlTemplate; } set { DocumentInterfaceRaw.RestUrlTemplate = value; } }

        public static AppType AppType { get { return DocumentInterfaceRaw.AppType; } set { DocumentInterfaceRaw.AppType = value; } }

        /// <summary>
        /// The body is parsed as an ApiResult whose Result is the work Guid. On success the Guid
        /// and the reply's ServerUsed are packed together, so the caller holds both the id for a
        /// later workId and the server that accepted the work.
        /// </summary>
        internal static ApiResult<DocumentOperationStartResult> DeserializeStartResponse(DocumentInterfaceRaw.StartResponse response)
        {
            var workIdResult = ParseDocumentResponse<Guid>(response.Body);
            if (workIdResult.Success)
            {
                return new ApiResult<DocumentOperationStartResult>()
                {
                    Success = true,
                    ErrorString = workIdResult.ErrorString,
                    InfoString = workIdResult.InfoString,
                    Result = new DocumentOperationStartResult
                    {
                        Id = workIdResult.Result,
                        ServerUsed = response.ServerUsed
                    }
                };
            }
            else
            {
                // On failure the parse's error and info strings are passed on unchanged and Result
                // is null, so callers must test Success before reading Id.
                return new ApiResult<DocumentOperationStartResult>()
                {
                    Success = false,
                    ErrorString = workIdResult.ErrorString,
                    InfoString = workIdResult.InfoString,
                    Result = null
                };
            }
        }

        
        /// <summary>
        /// Both lists go to the raw call untouched; this layer makes no length or empty check of
        /// its own.
        /// </summary>
        public static ApiResult<DocumentOperationStartResult> StartCombineToPdf(string username, string password, List<byte[]> fileContents, List<string> fileNames)
        {
            var response = DocumentInterfaceRaw.StartCombineToPdf(username, password, fileContents, fileNames);
            return DeserializeStartResponse(response);
        }

        
        public static ApiResult<DocumentOperationStartResult> StartCombineToPdf(string apiKey, List<byte[]> fileContents, List<string> fileNames)
        {
            var response = DocumentInterfaceRaw.StartCombineToPdf(apiKey, fileContents, fileNames);
            return DeserializeStartResponse(response);
        }
        
        /// <summary>
        /// Same flow as the byte-array overloads, but the FileItem objects are handed to the raw
        /// call as they are.
        /// </summary>
        public static ApiResult<DocumentOperationStartResult> StartCombineToPdf(string username, string password, List<Models.Internal.FileItem> files)
        {
            var response = DocumentInterfaceRaw.StartCombineToPdf(username, password, files);
            return DeserializeStartResponse(response);
        }
        public static ApiResult<DocumentOperationStartResult> StartCombineToPdf(string apiKey, List<Models.Internal.FileItem> files)
        {
            var response = DocumentInterfaceRaw.StartCombineToPdf(apiKey, files);
            return DeserializeStartResponse(response);
        }

        
        /// <summary>
        /// Converts one file; as with every Start method, Result is null when the reply fails to
        /// parse, so read Success first.
        /// </summary>
        public static ApiResult<DocumentOperationStartResult> StartConvertToPdf(string username, string password, byte[] fileContent, string fileName)
        {
            var response = DocumentInterfaceRaw.StartConvertToPdf(username, password, fileContent, fileName);
            return DeserializeStartResponse(response);
        }
        
        public static ApiResult<DocumentOperationStartResult> StartConvertToPdf(string username, string password, Models.Internal.FileItem fileItem)
        {
            var response = DocumentInterfaceRaw.StartConvertToPdf(username, password, fileItem);
            return DeserializeStartResponse(response);
        }

        
        public static ApiResult<DocumentOperationStartResult> StartConvertToPdf(string apiKey, byte[] fileContent, string fileName)
        {
            var response = DocumentInterfaceRaw.StartConvertToPdf(apiKey, fileContent, fileName);
            return DeserializeStartResponse(response);
        }
        
        public static ApiResult<DocumentOperationStartResult> StartConvertToPdf(string apiKey, Models.Internal.FileItem fileItem)
        {
            var response = DocumentInterfaceRaw.StartConvertToPdf(apiKey, fileItem);
            return DeserializeStartResponse(response);
        }

        
        /// <summary>
        /// splitArgs is passed to the raw call unchanged, with no checks made here.
        /// </summary>
        public static ApiResult<DocumentOperationStartResult> StartSplitPdf(string username, string password, byte[] fileContent, string fileName, List<PdfSplitArgs> splitArgs)
        {
            var response = DocumentInterfaceRaw.StartSplitPdf(username, password, fileContent, fileName, splitArgs);
            return DeserializeStartResponse(response);

        }
        
        public static ApiResult<DocumentOperationStartResult> StartSplitPdf(string username, string password, Models.Internal.FileItem file, List<PdfSplitArgs> splitArgs)
        {
            var response = DocumentInterfaceRaw.StartSplitPdf(username, password, file, splitArgs);
            return DeserializeStartResponse(response);

        }

        
        public static ApiResult<DocumentOperationStartResult> StartSplitPdf(string apiKey, byte[] fileContent, string fileName, List<PdfSplitArgs> splitArgs)
        {
            var response = DocumentInterfaceRaw.StartSplitPdf(apiKey, fileContent, fileName, splitArgs);
            return DeserializeStartResponse(response);

        }
        public static ApiResult<DocumentOperationStartResult> StartSplitPdf(string apiKey, Models.Internal.FileItem file, List<PdfSplitArgs> splitArgs)
        {
            var response = DocumentInterfaceRaw.StartSplitPdf(apiKey, file, splitArgs);
            return DeserializeStartResponse(response);

        }

        
        /// <summary>
        /// Overloads without serverUsed delegate with null; every Check method below follows the
        /// same pattern.
        /// </summary>
        public static ApiResult<DocumentOperationResult> CheckCombineToPdf(string username, string password, Guid workId)
        {
            return CheckCombineToPdf(username, password, workId, null);
        }
        /// <summary>
        /// Unlike the Start methods, the raw check reply is parsed straight into a
        /// DocumentOperationResult with no extra wrapping, so a reply that parses but reports
        /// Success false is returned as is.
        /// </summary>
        public static ApiResult<DocumentOperationResult> CheckCombineToPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckCombineToPdf(username, password, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        
        public static ApiResult<DocumentOperationResult> CheckCombineToPdf(string apiKey, Guid workId)
        {
            return CheckCombineToPdf(apiKey, workId, null);
        }
        public static ApiResult<DocumentOperationResult> CheckCombineToPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckCombineToPdf(apiKey, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        
        public static ApiResult<DocumentOperationResult> CheckConvertToPdf(string username, string password, Guid workId)
        {
            return CheckConvertToPdf(username, password, workId, null);
        }
        public static ApiResult<DocumentOperationResult> CheckConvertToPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckConvertToPdf(username, password, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        
        public static ApiResult<DocumentOperationResult> CheckConvertToPdf(string apiKey, Guid workId)
        {
            return CheckConvertToPdf(apiKey, workId, null);
        }
        public static ApiResult<DocumentOperationResult> CheckConvertToPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckConvertToPdf(apiKey, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        
        public static ApiResult<DocumentOperationResult> CheckSplitPdf(string username, string password, Guid workId)
        {
            return CheckSplitPdf(username, password, workId, null);
        }
        public static ApiResult<DocumentOperationResult> CheckSplitPdf(string username, string password, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckSplitPdf(username, password, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        
        public static ApiResult<DocumentOperationResult> CheckSplitPdf(string apiKey, Guid workId)
        {
            return CheckSplitPdf(apiKey, workId, null);
        }
        public static ApiResult<DocumentOperationResult> CheckSplitPdf(string apiKey, Guid workId, int? serverUsed)
        {
            var response = DocumentInterfaceRaw.CheckSplitPdf(apiKey, workId, serverUsed);
            return ParseDocumentResponse<DocumentOperationResult>(response);
        }

        /// <summary>
        /// Any exception, whether from the deserializer or from the null check below, is caught and
        /// turned into one fixed failure result. Callers never see a parsing exception, but the
        /// original error detail is not kept.
        /// </summary>
        internal static ApiResult<T> ParseDocumentResponse<T>(string response)
        {
            try
            {
                var result = JSONSerializerHelper.Deserialize<ApiResult<T>>(response, true);
                // A null result is routed into the catch by throwing, so it gets the same failure
                // result as malformed text.
                if (result == null)
                {
                    throw new InvalidOperationException("The response was empty.");
                }
                return result;
            }
            catch (Exception)
            {
                // For T = Guid this is Guid.Empty, though DeserializeStartResponse reads Result
                // only when Success is true.
                return new ApiResult<T>()
                {
                    Success = false,
                    ErrorString = "Unable to parse the document-operation response.",
                    InfoString = "The response was malformed or incompatible.",
                    Result = default(T)
                };
            }
        }
    }
}
