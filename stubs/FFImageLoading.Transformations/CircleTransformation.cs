// Stand-in for FFImageLoading.Transformations' CircleTransformation: marks a CachedImage as drawn in a circle; with
// no image drawn off a phone there is nothing to crop.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
