// Stand-in for Plugin.FilePicker's FileData: a picked file, its name and its bytes.
using System.IO;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        readonly string filePath;

        public FileData(string filePath)
        {
            this.filePath = filePath;
            FileName = Path.GetFileName(filePath);
        }

        public string FileName { get; }

        public byte[] DataArray => File.ReadAllBytes(filePath);
    }
}
