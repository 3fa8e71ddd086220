// Stand-in for the Quirco Prism extensions: navigation within a module (its sections and cards).
namespace Quirco.Common.Prism.Navigation
{
    public interface IModuleNavigationManager
    {
    }
}
