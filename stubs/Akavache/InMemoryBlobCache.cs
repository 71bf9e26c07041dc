// Stand-in for Akavache's in-memory cache: entries live in this process until they expire or are invalidated.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace Akavache
{
    public class InMemoryBlobCache : IBlobCache
    {
        readonly Dictionary<string, (object Value, DateTimeOffset? Expiry)> entries = new Dictionary<string, (object, DateTimeOffset?)>();

        public IObservable<Unit> Insert(string key, object value, DateTimeOffset? absoluteExpiration)
        {
            lock (entries)
            {
                // The value is kept as the object itself, unlike Akavache, which serializes it to
                // bytes, so GetObject returns this same instance and later changes to it show in
                // the cache.
                entries[key] = (value, absoluteExpiration);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<object> Get(string key)
        {
            lock (entries)
            {
                if (entries.TryGetValue(key, out var entry))
                {
                    if (entry.Expiry == null || entry.Expiry > DateTimeOffset.Now)
                    {
                        return Observable.Return(entry.Value);
                    }
                    entries.Remove(key);
                }
            }
            return Observable.Throw<object>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (entries)
            {
                entries.Remove(key);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (entries)
            {
                entries.Clear();
            }
            return Observable.Return(Unit.Default);
        }

        // Nothing is written anywhere, so there is nothing to wait for.
        public IObservable<Unit> Flush() => Observable.Return(Unit.Default);
    }
}
