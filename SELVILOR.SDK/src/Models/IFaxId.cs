using System;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// Names one fax (its transaction job id).
    /// </summary>
    public interface IFaxId
    {
        Guid Id { get; }
    }
}
