/*
 * Adds no members to Dictionary, so it behaves exactly like one.
 */
using System.Collections.Generic;

namespace SELVILOR.SDK.Common
{
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
