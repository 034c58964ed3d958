/*
 * Wraps one lazily created in-process MemoryCache named DataService in static helpers for typed
 * reads, writes with optional absolute expiry, and removal by exact key or substring.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace SolnoVo.Modules.DataService.Helper
{
    public class CacheHelper
    {
        private static MemoryCache _cache;
        public static MemoryCache Cache
        {
            get { return _cache ?? (_cache = new MemoryCache("DataService")); }
        }

        public static T Get<T>(string key)
            where T : class
        {
            // Returns null when the key is absent and also when the stored object is not a T.
            return Cache[key] as T;
        }

        public static void Set(string key, object obj)
        {
            // A null value is ignored, leaving any existing entry under the key unchanged.
            if (obj != null)
            {
                Cache.Set(key, obj, new CacheItemPolicy());
            }
        }

        public static void Set(string key, object obj, int minutes)
        {
            if (obj != null)
            {
                // Expiry is absolute: with minutes = 5 the entry is dropped five minutes after
                // Set, whether or not it is read.
                var caching = new CacheItemPolicy
                {
                    AbsoluteExpiration = System.DateTimeOffset.Now.AddMinutes(minutes)
                };
                Cache.Set(key, obj, caching);
            }
        }

        public static void Clear(string key)
        {
            Cache.Remove(key);
        }

        public static void ClearLike(string key)
        {
            // Matching is by substring, so ClearLike("Film") also removes "MyFilmList"; ToList
            // takes a snapshot of the matches before removing them.
            Cache.Where(x => x.Key.Contains(key)).ToList().ForEach(x => Cache.Remove(x.Key));
        }
    }
}
