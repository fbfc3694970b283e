/*
 * Serializable customer message with a subject, HTML and text bodies, and UTC send and expiry
 * times. Its type, state and priority are kept as strings.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class CustomerMessageItem
    {
        public Guid? Id = null;
        public string Type;
        public DateTime MessageUTC;
        public DateTime ExpiresUTC;
        public string Subject;
        public string HtmlContent;
        public string TextContent;
        public string MessageState;
        public string MessagePriority;

        public CustomerMessageItem()
        {

        }
    }
}
