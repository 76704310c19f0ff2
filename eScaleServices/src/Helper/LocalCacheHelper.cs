/*
 * An in-process, key-based object cache in which every entry carries an absolute expiry time. A
 * single dictionary is shared under a lock on itself. A timer started by the static constructor
 * sweeps expired entries every 3 seconds. Get also drops an entry it finds expired, so callers
 * never receive an expired value between sweeps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 本地缓存帮助类
    /// </summary>
    public static class LocalCacheHelper
    {
        // 定义一个静态字段来存储缓存的 Value 的生存时间
        public static readonly TimeSpan Minutes = TimeSpan.FromMinutes(3);

        /// <summary>
        /// Every read and write locks this dictionary, because the timer callback runs on a
        /// thread-pool thread.
        /// </summary>
        private static readonly Dictionary<string, CacheItem> _cache = new Dictionary<string, CacheItem>();
        /// <summary>
        /// Kept in a static field so the timer stays referenced and keeps firing. It is first due
        /// at TimeSpan.Zero, so the first sweep runs at once.
        /// </summary>
        private static readonly System.Threading.Timer _timer;

        static LocalCacheHelper()
        {
            // 设置定时器每3秒执行一次
            _timer = new System.Threading.Timer(CheckExpiredItems, null, TimeSpan.Zero, TimeSpan.FromSeconds(3));
        }

        private static void CheckExpiredItems(object state)
        {
            lock (_cache)
            {
                var expiredKeys = new List<string>();
                // Keys are gathered first and removed afterward, because removing entries while
                // enumerating a Dictionary throws.
                foreach (var item in _cache)
                {
                    if (item.Value.ExpirationTime < DateTime.Now)
                    {
                        expiredKeys.Add(item.Key);
                    }
                }

                foreach (var key in expiredKeys)
                {
                    _cache.Remove(key);
                }
            }
        }

        /// <summary>
        /// Overwrites any existing entry under the same key and restarts its expiry time.
        /// </summary>
        public static void Set(string key, object value, TimeSpan expiration)
        {
            var expirationTime = DateTime.Now.Add(expiration);
            lock (_cache)
            {
                _cache[key] = new CacheItem(value, expirationTime);
            }
        }

        /// <summary>
        /// Uses the 3-minute default. Dictionary.Add throws if the key is already present, even
        /// when that entry has expired but has not been swept yet.
        /// </summary>
        public static void Set(string key, object value)
        {
            var expirationTime = DateTime.Now.Add(Minutes);
            lock (_cache)
            {
                _cache.Add(key, new CacheItem(value, expirationTime));
            }
        }

        /// <summary>
        /// Returns default(T) for a missing or expired key. If the stored value is not a T, the
        /// cast throws InvalidCastException.
        /// </summary>
        public static T Get<T>(string key)
        {
            lock (_cache)
            {
                // 检查缓存是否包含指定的键
                if (!_cache.ContainsKey(key)) return default;

                var item = _cache[key];
                if (item.ExpirationTime < DateTime.Now)
                {
                    _cache.Remove(key);
                    return default;
                }
                return (T)item.Value;
            }
        }

        private class CacheItem
        {
            public object Value { get; }
            public DateTime ExpirationTime { get; }

            public CacheItem(object value, DateTime expirationTime)
            {
                Value = value;
                ExpirationTime = expirationTime;
            }
        }
    }

}
