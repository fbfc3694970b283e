using System;
using System.Collections.Generic;

namespace SELVILOR.SDK.Common
{
    /// <summary>
    /// Posts a list of method arguments under the keys name0, name1, ...: a Guid or string item as
    /// its text, any other item as JSON. A null list posts nothing.
    /// </summary>
    public static class wwHttpHelper
    {
        public static void AddParameterList<T>(this wwHttp http, List<T> items, string name = "MethodParams")
        {
            if (items == null)
                return;
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                http.AddPostKey(name + i, item is Guid || item is string ? item.ToString() : JSONSerializerHelper.SerializeToString(items[i]));
            }
        }

        public static void AddParameterList<T>(this wwHttp http, T item, string name = "MethodParams")
        {
            AddParameterList(http, new List<T> { item }, name);
        }
    }
}
