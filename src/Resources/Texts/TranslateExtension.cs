/*
 * XAML markup extension that turns a resource key into its text from TextsTranslateManager, in the
 * app's current culture.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Resources.Texts
{
    /// <summary>
    /// {translator:Translate Key} or {translator:Translate Text=Key}.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        /// <summary>
        /// Runs when the XAML is loaded, so a later culture change doesn't retranslate a page that
        /// is already built.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return TextsTranslateManager.Translate(Text);
        }
    }
}
