// Stands in for Prism's Prism.Mvvm (BindableBase, ViewModelLocator, ViewModelLocationProvider).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public static class ViewModelLocationProvider
    {
        static readonly Dictionary<Type, Type> _viewModels = new Dictionary<Type, Type>();

        // Set by the application: builds a view model for a view from the container.
        internal static Func<object, Type, object> Factory;

        public static void Register<TView, TViewModel>() => _viewModels[typeof(TView)] = typeof(TViewModel);

        internal static void AutowireViewModel(BindableObject view)
        {
            var viewType = view.GetType();
            // A view whose name ends in "View" still gets "ViewModel" appended (MainView looks for
            // MainViewViewModel), where Prism appends only "Model".
            if (!_viewModels.TryGetValue(viewType, out var viewModelType))
                viewModelType = viewType.Assembly.GetType(viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            // With no Factory set, no view model is attached; Prism's default factory creates one
            // with Activator.CreateInstance.
            if (viewModelType != null && Factory != null)
                view.BindingContext = Factory(view, viewModelType);
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null,
                propertyChanged: (view, oldValue, newValue) =>
                {
                    if ((bool?)newValue == true)
                        ViewModelLocationProvider.AutowireViewModel(view);
                });

        public static bool? GetAutowireViewModel(BindableObject view) => (bool?)view.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject view, bool? value) => view.SetValue(AutowireViewModelProperty, value);
    }
}
