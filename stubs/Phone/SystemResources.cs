// Part of the phone stand-in: the platform's own resources (Device.Styles), which Application asks for; this phone has
// no styles of its own, so views keep their defaults.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
