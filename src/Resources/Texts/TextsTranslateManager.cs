using System.Reflection;
using System.Resources;
using Plugin.Multilingual;

namespace Elvirix.Resources.Texts
{
    /// <summary>
    /// The app's texts (Texts.resx and its translations) in the culture that CrossMultilingual holds.
    /// </summary>
    public static class TextsTranslateManager
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Elvirix.Resources.Texts.Texts", typeof(TextsTranslateManager).GetTypeInfo().Assembly);

        // A key with no text is shown as it is.
        public static string Translate(string key)
        {
            return ResourceManager.GetString(key, CrossMultilingual.Current.CurrentCultureInfo) ?? key;
        }
    }
}
