// Stand-in for Akavache's BlobCache: the app's caches. Off a phone there is no app folder to persist to, so
// LocalMachine is kept in this process as InMemory is.
namespace Akavache
{
    public static class BlobCache
    {
        public static string ApplicationName { get; set; }

        public static IBlobCache InMemory { get; } = new InMemoryBlobCache();

        public static IBlobCache LocalMachine { get; } = new InMemoryBlobCache();
    }
}
