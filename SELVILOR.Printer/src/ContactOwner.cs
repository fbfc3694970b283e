/*
 * Plain data record whose ToString returns Name, so list controls show the name.
 */
using System;

using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	public class ContactOwner
	{
		public Guid OwnerId;
		public Guid ContactId;
		public string Name;
		public ContactVisibility Type;

		public override string ToString()
		{
			return Name;
		}
	}
}
