// Stand-in for Xamarin.Essentials' FilePicker: the phone's file picker. The device is the phone stand-in, which sets
// Picker when it starts: it is told what to ask for and gives the path the user picked, or null when cancelled.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FilePicker
    {
        public static Func<string, Task<string>> Picker { get; set; }

        public static async Task<FileResult> PickAsync(PickOptions options)
        {
            var types = options?.FileTypes == null ? "" : $" ({string.Join(", ", options.FileTypes.Value)})";
            var path = await (Picker ?? throw new NotSupportedException("no phone: no file picker"))((options?.PickerTitle ?? "Pick a file") + types);
            return path == null ? null : new FileResult(path);
        }
    }
}
