/*
 * Keeps one shared instance per type and name, building it on first request through the type's
 * constructor that takes a single string, and returning that same instance on later requests until
 * Clear empties the cache.
 */
using System.Collections.Generic;
using calnoVio.ScObj;

namespace calnoVio.Report.Model
{
    public static class ObjectCache
    {
        /// <summary>
        /// Outer key is the requested type, inner key the exact, case-sensitive name.
        /// </summary>
        private static readonly Dictionary<System.Type, Dictionary<string, object>> Cache_Dict = new Dictionary<System.Type, Dictionary<string, object>>();

        public static void Clear()
        {
            Cache_Dict.Clear();
        }

        public static T Get<T>(this string name)
            where T : ReadonlyObject
        {
            System.Type type = typeof(T);
            Dictionary<string, object> dict;
            if (!Cache_Dict.TryGetValue(type, out dict))
            {
                dict = new Dictionary<string, object>();
                Cache_Dict.Add(type, dict);
            }

            object obj;
            // A null name throws here, since Dictionary rejects null keys.
            if (!dict.TryGetValue(name, out obj))
            {
                obj = type.GetConstructor(new System.Type[] { typeof(string) }).Invoke(new object[] { name });
                dict.Add(name, obj);
            }

            return obj as T;
        }
    }
}
