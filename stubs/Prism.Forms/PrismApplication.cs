// Stands in for Prism's application classes (Prism.PrismApplicationBase, Prism.Unity.PrismApplication on the Unity container).
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        public new static PrismApplicationBase Current => (PrismApplicationBase)Application.Current;
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        readonly UnityContainerRegistry _registry = new UnityContainerRegistry();

        protected IContainerProvider Container => _registry;

        protected INavigationService NavigationService { get; }

        protected PrismApplication()
        {
            ViewModelLocationProvider.Factory = (view, viewModelType) => _registry.Container.Resolve(viewModelType,
                new DependencyOverride(typeof(INavigationService), new PageNavigationService(this, _registry.CreatePage, view as Element)));
            NavigationService = new PageNavigationService(this, _registry.CreatePage, null);
            // Only the navigation service is registered ahead of RegisterTypes; Prism also
            // registers its own services, such as IEventAggregator and IPageDialogService.
            _registry.Container.RegisterInstance(NavigationService);
            RegisterTypes(_registry);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }

    internal class UnityContainerRegistry : IContainerRegistry, IContainerProvider
    {
        readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();

        public readonly IUnityContainer Container = new UnityContainer();

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom => Container.RegisterSingleton<TFrom, TTo>();

        // Pages are built by their parameterless constructor (NavigationPage's other one would take an empty Page as root).
        public void RegisterForNavigation<TView>(string name = null)
        {
            _pages[name ?? typeof(TView).Name] = typeof(TView);
            Container.RegisterType<TView>(new InjectionConstructor());
        }

        public void RegisterForNavigation<TView, TViewModel>(string name = null)
        {
            RegisterForNavigation<TView>(name);
            ViewModelLocationProvider.Register<TView, TViewModel>();
        }

        public T Resolve<T>() => Container.Resolve<T>();

        // Builds the page registered under the name; it and its tabs get their view models unless their XAML already said.
        public Page CreatePage(string name)
        {
            if (!_pages.TryGetValue(name, out var pageType))
                throw new KeyNotFoundException($"No page is registered for navigation as '{name}'.");
            var page = (Page)Container.Resolve(pageType);
            foreach (var shown in new[] { page }.Concat((page as TabbedPage)?.Children ?? Enumerable.Empty<Page>()))
                if (ViewModelLocator.GetAutowireViewModel(shown) == null)
                    ViewModelLocator.SetAutowireViewModel(shown, true);
            return page;
        }
    }
}
