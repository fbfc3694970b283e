using System;

namespace SELVILOR.SDK.Models.Internal
{
    /// <summary>
    /// The detail record of a fax-to-email product.
    /// </summary>
    [Serializable]
    public class F2EProductItem : ProductItem
    {
    }
}
