/*
 * Holds one text payload stamped with a new Guid and the UTC time of creation, and renders a
 * shortened one-line summary of itself for logging.
 */
using System;

namespace SELVILOR.Printer
{
    public class Message
    {
        public Guid Id;
        public DateTime UtcTimestamp;
        public string Content = "";

        public Message(string content)
        {
            Id = Guid.NewGuid();
            UtcTimestamp = DateTime.UtcNow;
            Content = content;
        }

        public override string ToString()
        {
            // Content longer than 25 characters is cut to its first 25 plus "...", so a
            // 40-character text shows 25 characters, then "...", then len=40.
            var msgToLog = Content.Length > 25 ? Content.Substring(0, 25) + "..." : Content;
            return Id.ToString().Substring(0, 12) + "... "
                + UtcTimestamp.ToShortTimeString() + " msg=" + msgToLog
                + " len=" + Content.Length.ToString();
        }
    }
}
