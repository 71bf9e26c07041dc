/*
 * Declares an asynchronous keyed cache with generic typed reads, inserts whose lifetime is given
 * as a DateTimeOffset, and invalidation of one key or of all keys.
 */
using System;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Repositories.Interfaces
{
    public interface ICacheRepository
    {
        Task<T> GetItem<T>(string key);
        Task InsertItem(string key, object obj, DateTimeOffset cacheDuration);
        Task InvalidateItem(string key);
        Task InvalidateAllItems();
    }
}
