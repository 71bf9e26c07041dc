// Stand-in for Plugin.Permissions' PermissionStatus: whether the user has allowed a permission.
namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        Granted
    }
}
