// Stand-in for Plugin.Media's CameraDevice: which of the phone's cameras takes the photo.
namespace Plugin.Media.Abstractions
{
    public enum CameraDevice
    {
        Rear,
        Front
    }
}
