// Stand-in for Plugin.Permissions' Permission: what the app asks the user to allow.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Storage
    }
}
