// Stand-in for Xamarin.Essentials' FileResult: a file the user picked, by its full path.
namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = System.IO.Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; set; }
    }
}
