using System;
using System.Globalization;

namespace SELVILOR.SDK.Common
{
    public static class WfDateTime
    {
        //The date of a value not set. Far enough above DateTime.MinValue for the period arithmetic done on it.
        public static readonly DateTime UnAssigned = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        //The text form of a date sent to the API, e.g. 2024-03-20T10:00:00
        public static string ToApiString(this DateTime value)
        {
            return value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
