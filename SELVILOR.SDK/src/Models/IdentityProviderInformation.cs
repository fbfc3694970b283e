using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// The settings of an identity provider, as the name/value list the service sends and takes.
    /// </summary>
    public class IdentityProviderInformation
    {
        public List<NameValueItem> NameValueItemList { get; }

        public IdentityProviderInformation()
        {
            NameValueItemList = new List<NameValueItem>();
        }

        /// <summary>
        /// Keeps the list by reference.
        /// </summary>
        public IdentityProviderInformation(List<NameValueItem> items)
        {
            NameValueItemList = items;
        }
    }
}
