// Stands in for Prism's Prism.Navigation (navigation service, parameters, INavigationAware).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        object this[string key] { get; }
    }

    public class NavigationParameters : INavigationParameters
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Adding a key twice throws here, because a Dictionary holds the values; Prism's
        /// parameters keep a list and accept duplicates.
        /// </summary>
        public void Add(string key, object value) => _values.Add(key, value);

        public object this[string key] => _values.TryGetValue(key, out var value) ? value : null;
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
        Task GoBackAsync();
    }

    // Navigates from the page that holds the view it was made for; made for no view, it navigates from the application.
    internal class PageNavigationService : INavigationService
    {
        readonly Application _application;
        readonly Func<string, Page> _createPage;
        readonly Element _view;

        public PageNavigationService(Application application, Func<string, Page> createPage, Element view)
        {
            _application = application;
            _createPage = createPage;
            _view = view;
        }

        Page CurrentPage => Ancestor<Page>(_view);

        // "app:///A/B", "/A/B" and navigation from the application replace the main page; "A/B" pushes onto the current page's NavigationPage.
        public async Task NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var absolute = name.StartsWith("/") || name.Contains("://") || CurrentPage == null;
                var path = name.Contains("://") ? name.Substring(name.IndexOf("://") + 3) : name;
                var navigationPage = absolute ? null : Ancestor<NavigationPage>(CurrentPage);
                var from = absolute ? _application.MainPage : navigationPage?.CurrentPage ?? CurrentPage;
                FlyoutPage flyoutPage = null;
                Page root = null;
                var created = new List<Page>();
                foreach (var segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var page = _createPage(segment);
                    created.Add(page);
                    if (flyoutPage != null)
                        flyoutPage.Detail = page;
                    else if (navigationPage != null && useModalNavigation != true)
                        await navigationPage.PushAsync(page, animated);
                    else if (absolute && root == null)
                        root = page;
                    else
                        await _application.MainPage.Navigation.PushModalAsync(page, animated);
                    flyoutPage = page as FlyoutPage;
                    if (page is NavigationPage pushTarget)
                        navigationPage = pushTarget;
                }
                // Replacing MainPage destroys nothing of the old page, where Prism calls
                // IDestructible.Destroy on the pages and view models it drops.
                if (root != null)
                    _application.MainPage = root;
                Notify(from, created, parameters ?? new NavigationParameters());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Navigation to {name} failed: {e}");
            }
        }

        // Pops the current page's NavigationPage, else the top modal page.
        public async Task GoBackAsync()
        {
            var navigationPage = Ancestor<NavigationPage>(CurrentPage);
            var modalStack = _application.MainPage.Navigation.ModalStack;
            Page from;
            // A popped page is only removed, where Prism also calls IDestructible.Destroy on it
            // and on its view model.
            if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
                from = await navigationPage.PopAsync();
            else if (modalStack.Count > 0)
                from = await _application.MainPage.Navigation.PopModalAsync();
            else
                return;
            var to = (Page)navigationPage?.CurrentPage ?? modalStack.LastOrDefault() ?? _application.MainPage;
            Notify(from, new[] { to }, new NavigationParameters());
        }

        static T Ancestor<T>(Element element) where T : Element
        {
            while (element != null && !(element is T))
                element = element.Parent;
            return (T)element;
        }

        /// <summary>
        /// Only BindingContexts are notified; Prism also calls INavigationAware on a page that
        /// implements it itself.
        /// </summary>
        static void Notify(Page from, IEnumerable<Page> to, INavigationParameters parameters)
        {
            foreach (var viewModel in ShownViewModels(from).OfType<INavigationAware>().Distinct())
                viewModel.OnNavigatedFrom(parameters);
            foreach (var viewModel in to.SelectMany(ShownViewModels).OfType<INavigationAware>().Distinct())
                viewModel.OnNavigatedTo(parameters);
        }

        // The page's view model and those of the pages it shows: a NavigationPage's current page, a flyout's detail, a tabbed page's current tab.
        static IEnumerable<object> ShownViewModels(Page page)
        {
            for (; page != null; page = (page as NavigationPage)?.CurrentPage ?? (page as FlyoutPage)?.Detail ?? (page as TabbedPage)?.CurrentPage)
                yield return page.BindingContext;
        }
    }
}
