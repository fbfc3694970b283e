/*
 * The wire form of a contact. Contact's constructor and ToContactItem copy all eight of these
 * fields between the two types.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class ContactItem
    {
        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public ContactVisibility Type { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string FaxNumber { get; set; }
        public string Email { get; set; }
    }
}
