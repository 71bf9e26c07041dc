// Part of the phone stand-in: the platform's IShare (004), the share sheet; what is shared is printed.
using System.IO;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Interfaces;

namespace PhoneStandIn
{
    sealed class PhoneShare : IShare
    {
        readonly Phone phone;

        public PhoneShare(Phone phone) => this.phone = phone;

        public Task Show(string title, string message, string filePath)
        {
            phone.Print($"-- share \"{title}\": {message} {filePath}");
            return Task.CompletedTask;
        }

        // The phone's shared storage: a folder that other apps (here, the user) can read.
        public string GetStorageRootFolderPath() =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "phone-storage")).FullName;
    }
}
