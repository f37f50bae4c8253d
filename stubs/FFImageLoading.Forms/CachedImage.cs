// Stands in for FFImageLoading's CachedImage (FFImageLoading.Forms): an image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image { }
}
