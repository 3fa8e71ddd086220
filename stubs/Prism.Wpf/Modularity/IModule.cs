// Stand-in for Prism 6 (Prism.Wpf): a module, initialized once when it is loaded.
namespace Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
