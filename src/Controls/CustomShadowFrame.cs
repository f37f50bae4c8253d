using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// A frame whose shadow the platform renderer draws.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
    }
}
