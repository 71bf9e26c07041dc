using System;
using System.IO;
using System.Threading.Tasks;
using PCLStorage;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace lormevex.TalnoRen.Mobile.Utilities
{
    /// <summary>
    /// Saves downloaded documents (policy documents, the claim form) in the app's local data folder,
    /// after the storage permission has been checked.
    /// </summary>
    public class ZalrivioUtility
    {
        public static ZalrivioUtility Instance { get; } = new ZalrivioUtility();

        /// <summary>
        /// True when storage may be used: already allowed, or allowed by the user when asked now.
        /// </summary>
        public async Task<bool> CheckStoragePermissionStatusAsync()
        {
            if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted)
            {
                return true;
            }

            var status = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
            return status.Count > 0 && status[Permission.Storage] == PermissionStatus.Granted;
        }

        /// <summary>
        /// Writes the stream to a file of that name in the Documents folder of the app's local data,
        /// replacing a file saved earlier under the same name.
        /// </summary>
        public async Task<IFile> SaveFileAsync(string name, Stream stream)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalnoRen", "Documents");
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            using (var file = File.Create(path))
            {
                await stream.CopyToAsync(file);
            }

            return new SavedFile(path);
        }

        private class SavedFile : IFile
        {
            public SavedFile(string path)
            {
                Path = path;
                Name = System.IO.Path.GetFileName(path);
            }

            public string Name { get; }

            public string Path { get; }
        }
    }
}
