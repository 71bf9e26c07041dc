// Stand-in for Plugin.Permissions' CrossPermissions: the phone's permission checks. On the phone stand-in the user has
// allowed every permission the app asks for.
namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
    }
}
