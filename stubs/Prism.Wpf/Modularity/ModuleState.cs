// Stand-in for Prism 6 (Prism.Wpf): how far a module has got in loading.
namespace Prism.Modularity
{
    public enum ModuleState
    {
        NotStarted,
        Initializing,
        Initialized
    }
}
