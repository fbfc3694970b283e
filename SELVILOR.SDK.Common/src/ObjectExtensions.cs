using System.Linq;

namespace SELVILOR.SDK.Common
{
    public static class ObjectExtensions
    {
        //! True when value equals none of the given values.
        public static bool NotIn<T>(this T value, params T[] values)
        {
            return !values.Contains(value);
        }
    }
}
