// Stand-in for Xamarin.Essentials' SecureStorage: off a phone there is no key store, so values are kept in this
// process for the run (the phone stand-in is the device).
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();

        public static Task<string> GetAsync(string key) =>
            Task.FromResult(values.TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            values[key] = value;
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => values.TryRemove(key, out _);
    }
}
