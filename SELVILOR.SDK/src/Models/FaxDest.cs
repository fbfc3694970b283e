/*
 * Abstract base for fax destinations. Each instance holds a ContainerItem and an Id, and Create
 * picks the subclass from the item's type name.
 */
using System;
using Newtonsoft.Json;

namespace SELVILOR.SDK.Models
{
    public abstract class FaxDest
    {
        public Guid Id { get; protected set; } = Guid.NewGuid();

        internal Internal.ContainerItem item = null;

        public abstract string ItemTypeName { get; }

        /// <summary>
        /// Type names match ignoring case. Only receivers take the id, and any other type name
        /// returns null.
        /// </summary>
        public static FaxDest Create(Internal.ContainerItem item, Guid? id = null)
        {
            if (item.ItemTypeName.ToLower() == "FFCallback".ToLower())
            {
                return new FaxCallback(item);
            } 
            else if (item.ItemTypeName.ToLower() == "FFReceiver".ToLower())
            {
                return new FaxReceiver(item, id);
            }
            else
            {
                return null;
            }
        }
    }
}
