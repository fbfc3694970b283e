/*
 * User mirrors UserItem. The constructor copies the six fields in from an item and ToUserItem
 * copies them back out, so a round trip keeps every value.
 */
using System;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// The signed-in user's own profile.
    /// </summary>
    [Serializable]
    public class User
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }

        public User()
        {
        }

        /// <summary>
        /// A null item throws a NullReferenceException at the first read, item.Id.
        /// </summary>
        public User(UserItem item)
        {
            Id = item.Id;
            FirstName = item.FirstName;
            LastName = item.LastName;
            CompanyName = item.CompanyName;
            Email = item.Email;
            Phone = item.Phone;
        }

        /// <summary>
        /// Builds a new item on each call, so later edits to this User do not change an item
        /// already returned.
        /// </summary>
        public UserItem ToUserItem()
        {
            return new UserItem
            {
                Id = Id,
                FirstName = FirstName,
                LastName = LastName,
                CompanyName = CompanyName,
                Email = Email,
                Phone = Phone
            };
        }
    }
}
