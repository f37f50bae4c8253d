/*
 * Receives an article URL as a navigation parameter and exposes it through ArticleUrl for binding.
 */
using Elvirix.Services.Interfaces;
using Prism.Navigation;

namespace Elvirix.ViewModels
{
    public class SliderDetailViewModel : BaseViewModel
    {
        public SliderDetailViewModel(INavigationService navigationService, IAuthenticationService authenticationService) : base(
            navigationService, authenticationService)
        {
        }
        
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The URL is read only when the parameter is present. When it is missing, ArticleUrl
            // keeps its current value, which is null on first arrival.
            if (parameters["ArticleUrl"] != null)
            {
                ArticleUrl = parameters["ArticleUrl"].ToString();
            }
        }

        private string _articleUrl;
        public string ArticleUrl
        {
            get { return _articleUrl; }
            set
            {
                SetProperty(ref _articleUrl, value);
            }
        }
    }
}
