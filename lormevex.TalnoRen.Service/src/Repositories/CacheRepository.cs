using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using lormevex.TalnoRen.Service.Repositories.Interfaces;

namespace lormevex.TalnoRen.Service.Repositories
{
    /// <summary>
    /// Repository for handling caching issues
    /// </summary>
    public class CacheRepository : ICacheRepository
    {
        /// <summary>
        /// Get item from cache
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task<T> GetItem<T>(string key)
        {
            // Any error, including a missing or expired key, yields default(T). A cached default
            // value cannot be told apart from a miss.
            return await BlobCache.InMemory.GetObject<T>(key).Catch(Observable.Return(default(T)));
        }

        /// <summary>
        /// Add item to cache
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        /// <param name="cacheDuration"></param>
        /// <returns></returns>
        public async Task InsertItem(string key, object obj, DateTimeOffset cacheDuration)
        {
            // cacheDuration is an absolute expiry time, not a length, e.g.
            // DateTimeOffset.Now.AddMinutes(5). Entries last only as long as the process.
            await BlobCache.InMemory.InsertObject(key, obj, cacheDuration);
        }

        /// <summary>
        /// Invalidate a cache item
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task InvalidateItem(string key)
        {
            await BlobCache.InMemory.Invalidate(key);
        }

        /// <summary>
        /// Clears every entry in the shared BlobCache.InMemory, not only keys written here.
        /// </summary>
        public async Task InvalidateAllItems()
        {
            await BlobCache.InMemory.InvalidateAll();
        }
    }
}
