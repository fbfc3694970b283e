/*
 * Event arguments that carry only the Guid of a received message; the parameterless constructor
 * leaves it as Guid.Empty.
 */
using System;

namespace SELVILOR.Printer
{
    public class MessageReceivedArgs : EventArgs 
    {
        public MessageReceivedArgs() { }
        public MessageReceivedArgs(Guid messageId)
        {
            MessageId = messageId;
        }

        public Guid MessageId { get; set; }
    }
}
