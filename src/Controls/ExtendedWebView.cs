using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// A web view that the platform renderer sizes to its content.
    /// </summary>
    public class ExtendedWebView : WebView
    {
    }
}
