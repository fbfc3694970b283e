/*
 * The wire form of the user profile. User's constructor and ToUserItem copy the same six fields
 * between them.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class UserItem
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }
}
