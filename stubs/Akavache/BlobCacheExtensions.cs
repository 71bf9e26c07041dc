// Stand-in for Akavache's object extensions: read and write typed objects in an IBlobCache.
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace Akavache
{
    public static class BlobCacheExtensions
    {
        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration) =>
            blobCache.Insert(key, value, absoluteExpiration);

        // A stored value that is not a T errors with InvalidCastException.
        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key) =>
            blobCache.Get(key).Select(value => (T)value);
    }
}
