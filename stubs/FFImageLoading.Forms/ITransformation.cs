// Stand-in for FFImageLoading's ITransformation: the type of the transformations a CachedImage holds. Off a phone
// no image is decoded, so a transformation is only kept on the image, never applied.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
