/*
 * An object identified by a single Guid, read through Id.
 */
using System;

namespace SELVILOR.SDK.Models
{
    public interface IId
    {
        Guid Id { get; }
    }
}
