using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// An entry drawn without its own border (the platform renderer removes it).
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
