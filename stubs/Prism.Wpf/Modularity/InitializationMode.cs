// Stand-in for Prism 6 (Prism.Wpf): whether a module loads at startup or when asked for.
namespace Prism.Modularity
{
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }
}
