/*
 * A wire record that carries only a fax's Id, as built by FaxDesc.ToFaxIdItem.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class FaxIdItem
    {
        public Guid Id { get; set; }
    }
}
