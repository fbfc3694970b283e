/*
 * Outcome of a document operation; Success is 0, the default.
 */
namespace SELVILOR.SDK.Models
{
    public enum DocumentOperationStatus
    {
        Success = 0,
        InProgress = 1,
        Failed = 2
    }
}
