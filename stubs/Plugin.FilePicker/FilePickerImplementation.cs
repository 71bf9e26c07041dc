// Stand-in for Plugin.FilePicker's file picker implementation (CrossFilePicker.Current).
using System;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker
{
    public class FilePickerImplementation
    {
        public async Task<FileData> PickFile()
        {
            // Unlike the plugin, this throws when Picker is unset.
            var picker = CrossFilePicker.Picker ?? throw new NotSupportedException("no phone: no file picker");
            var path = await picker("Pick a file");
            return path == null ? null : new FileData(path);
        }
    }
}
