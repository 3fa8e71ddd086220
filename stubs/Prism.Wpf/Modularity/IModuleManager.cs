// Stand-in for Prism 6 (Prism.Wpf): loads and initializes the catalog's modules.
namespace Prism.Modularity
{
    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }
}
