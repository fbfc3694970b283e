using System;
using System.Globalization;

namespace SELVILOR.SDK.Common
{
    public static class FileHelper
    {
        //A span as text fit for a file name, e.g. 2024-03-20_10-00-00_to_2024-03-20_11-00-00, or 2024-03-20_to_2024-03-21 without the time
        public static string FormFileSystemSafeString(DateTime start, DateTime end, bool includeTime = true)
        {
            string format = includeTime ? "yyyy-MM-dd_HH-mm-ss" : "yyyy-MM-dd";
            return start.ToString(format, CultureInfo.InvariantCulture) + "_to_" + end.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
