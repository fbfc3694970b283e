using System;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// The reply envelope of every call: {"Success":..,"ErrorString":..,"InfoString":..,"Result":..}.
    /// </summary>
    [Serializable]
    public class ApiResult<T>
    {
        public bool Success { get; set; }
        public string ErrorString { get; set; }
        public string InfoString { get; set; }
        public T Result { get; set; }

        public ApiResult()
        {
        }

        /// <summary>
        /// InfoString is left unset.
        /// </summary>
        public ApiResult(bool success, string errorString, T result = default(T))
        {
            Success = success;
            ErrorString = errorString;
            Result = result;
        }

        /// <summary>
        /// A failed result of another type carrying this one's ErrorString and InfoString, with a
        /// default Result.
        /// </summary>
        public ApiResult<U> ToFailureResult<U>()
        {
            return new ApiResult<U> { Success = false, ErrorString = ErrorString, InfoString = InfoString };
        }
    }
}
