// Stand-in for Plugin.Media's CrossMedia: the phone's camera. The device is the phone stand-in, which sets Camera when
// it starts: it is told what is asked for and gives the path of the photo taken, or null when cancelled. With no
// Camera set, the phone has no camera.
using System;
using System.Threading.Tasks;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Func<string, Task<string>> Camera { get; set; }

        public static MediaImplementation Current { get; } = new MediaImplementation();
    }
}
