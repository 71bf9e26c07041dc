// Stand-in for Xamarin.Essentials' MediaPicker: the phone's photo library. The device is the phone stand-in, which sets
// Picker when it starts: it gives the path of the photo the user picked, or null when cancelled.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        public static Func<string, Task<string>> Picker { get; set; }

        public static async Task<FileResult> PickPhotoAsync()
        {
            var path = await (Picker ?? throw new NotSupportedException("no phone: no photo library"))("Pick a photo");
            return path == null ? null : new FileResult(path);
        }
    }
}
