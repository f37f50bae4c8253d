/*
 * Offers English and Malay and applies the choice to CrossMultilingual's current culture, which
 * TextsTranslateManager reads. The constructor preselects the entry whose Culture equals the
 * current culture's two-letter language name. For example, ms-MY gives "ms" and so Malay, while
 * any other language leaves nothing selected.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elvirix.Model;
using Elvirix.Services.Interfaces;
using Plugin.Multilingual;
using Prism.Navigation;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels.Navigation
{
    /// <summary>
    /// Settings: the chosen language becomes the app's culture, so pages opened after it show
    /// their texts in that language.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SettingsViewModel : BaseViewModel
    {
        private LanguageSettings _languageSelected;

        public SettingsViewModel(INavigationService navigationService, IAuthenticationService authenticationService) : base(navigationService, authenticationService)
        {
            LanguageList = new List<LanguageSettings>
            {
                new LanguageSettings { Name = "English", Culture = "en" },
                new LanguageSettings { Name = "Malay", Culture = "ms" }
            };
            // Sets the field directly, so the constructor neither raises a change nor reassigns
            // the culture.
            _languageSelected = LanguageList.FirstOrDefault(x => x.Culture == CrossMultilingual.Current.CurrentCultureInfo.TwoLetterISOLanguageName);
        }

        public List<LanguageSettings> LanguageList { get; }

        public LanguageSettings LanguageSelected
        {
            get { return _languageSelected; }
            set
            {
                // SetProperty returns false when the same item is chosen again, and a cleared
                // selection is skipped, so the culture changes only on a new, non-null choice.
                if (SetProperty(ref _languageSelected, value) && value != null)
                {
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(value.Culture);
                }
            }
        }
    }
}
