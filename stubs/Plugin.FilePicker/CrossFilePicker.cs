// Stand-in for Plugin.FilePicker's CrossFilePicker: the phone's file picker. The device is the phone stand-in, which
// sets Picker when it starts: it is told what is asked for and gives the path the user picked, or null when cancelled.
using System;
using System.Threading.Tasks;

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static Func<string, Task<string>> Picker { get; set; }

        public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
    }
}
