// Stand-in for PCLStorage's IFile: a file saved on the device, as the app reads it (its name and full path).
namespace PCLStorage
{
    public interface IFile
    {
        string Name { get; }

        string Path { get; }
    }
}
