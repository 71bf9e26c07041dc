// Stand-in for Xamarin.Essentials' PickOptions: what a file picker shows.
namespace Xamarin.Essentials
{
    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }

        public string PickerTitle { get; set; }
    }
}
