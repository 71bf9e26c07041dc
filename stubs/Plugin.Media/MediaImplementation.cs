// Stand-in for Plugin.Media's media implementation (CrossMedia.Current): takes photos with the phone's camera.
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public class MediaImplementation
    {
        public bool IsCameraAvailable => CrossMedia.Camera != null;

        public bool IsTakePhotoSupported => CrossMedia.Camera != null;

        public Task<bool> Initialize() => Task.FromResult(true);

        public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var camera = CrossMedia.Camera ?? throw new NotSupportedException("no camera");
            // Unlike the plugin, this ignores options.Directory and SaveToAlbum.
            var path = await camera($"take a photo ({options.DefaultCamera.ToString().ToLowerInvariant()} camera)");
            return path == null ? null : new MediaFile(path);
        }
    }
}
