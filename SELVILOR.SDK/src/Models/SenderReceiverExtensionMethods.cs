/*
 * Moves senders and fax destinations to and from their Internal items. ToGenericItem returns the
 * wrapped item itself, so edits made through either object show in the other.
 */
using System.Collections.Generic;
using System.Linq;

namespace SELVILOR.SDK.Models
{
    public static class SenderReceiverExtensionMethods
    {
        public static Internal.GenericItem ToGenericItem(this AllowedSender obj)
        {
            return obj.item;
        }

        public static List<Internal.GenericItem> ToGenericItemList(this List<AllowedSender> list)
        {
            return list.Select(i => i.ToGenericItem()).ToList();
        }

        public static Internal.ContainerItem ToGenericItem(this FaxDest obj)
        {
            return obj.item;
        }

        public static List<Internal.ContainerItem> ToGenericItemList(this List<FaxDest> list)
        {
            return list.Select(i => i.ToGenericItem()).ToList();
        }

		public static List<FaxReceiver> ToFaxReceiverList(this List<FaxDest> list)
		{
			List<FaxReceiver> receivers = new List<FaxReceiver>();
			list.ForEach(i => 
			{
				// Only receivers are kept, in their original order; callbacks and null entries
				// fail the is test.
				if (i is FaxReceiver)
				{
					receivers.Add((FaxReceiver)i);
				}
			});

			return receivers;
		}

		public static List<FaxDest> ToFaxDestList(this List<FaxReceiver> list)
		{
			// Each receiver is rewrapped around its same item and keeps its Id. An item whose type
			// name is not "FFReceiver" comes back as a callback or as null.
			return list.Select(i => FaxDest.Create(i.ToGenericItem(), i.Id)).ToList();
		}
	}
}
