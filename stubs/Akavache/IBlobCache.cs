// Stand-in for Akavache's IBlobCache: a key/value cache whose entries may carry an absolute expiry time.
// Every call answers with a System.Reactive observable; a missing or expired key answers with
// KeyNotFoundException.
using System;
using System.Reactive;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> Insert(string key, object value, DateTimeOffset? absoluteExpiration);
        IObservable<object> Get(string key);
        IObservable<Unit> Invalidate(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<Unit> Flush();
    }
}
