// Stands in for Prism's Prism.Ioc (container registry and provider).
namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
        void RegisterForNavigation<TView>(string name = null);
        void RegisterForNavigation<TView, TViewModel>(string name = null);
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
    }
}
