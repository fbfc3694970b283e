/*
 * Contact converts to and from the ContactItem record one field at a time. The constructor and
 * ToContactItem copy the same eight fields, so a round trip keeps every value, including Type and
 * OwnerId.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// An address-book contact. OwnerId is the login that owns it; Type says who else sees it.
    /// </summary>
    [Serializable]
    public class Contact
    {
        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public ContactVisibility Type { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string FaxNumber { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Leaves OwnerId as Guid.Empty, which IsEditable treats as a contact with no owner yet, so
        /// any login may edit it.
        /// </summary>
        public Contact()
        {
        }

        /// <summary>
        /// A null item throws a NullReferenceException on the first read.
        /// </summary>
        public Contact(ContactItem item)
        {
            Id = item.Id;
            OwnerId = item.OwnerId;
            Type = item.Type;
            FirstName = item.FirstName;
            LastName = item.LastName;
            CompanyName = item.CompanyName;
            FaxNumber = item.FaxNumber;
            Email = item.Email;
        }

        public ContactItem ToContactItem()
        {
            return new ContactItem
            {
                Id = Id,
                OwnerId = OwnerId,
                Type = Type,
                FirstName = FirstName,
                LastName = LastName,
                CompanyName = CompanyName,
                FaxNumber = FaxNumber,
                Email = Email
            };
        }
    }
}
