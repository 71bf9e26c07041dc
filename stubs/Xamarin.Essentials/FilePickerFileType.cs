// Stand-in for Xamarin.Essentials' FilePickerFileType: the file types a picker offers, for each platform.
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Essentials
{
    public class FilePickerFileType
    {
        readonly IDictionary<DevicePlatform, IEnumerable<string>> fileTypes;

        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) => this.fileTypes = fileTypes;

        /// <summary>The types for the phone's platform.</summary>
        public IEnumerable<string> Value =>
            fileTypes.TryGetValue(DeviceInfo.Platform, out var types) ? types : Enumerable.Empty<string>();
    }
}
