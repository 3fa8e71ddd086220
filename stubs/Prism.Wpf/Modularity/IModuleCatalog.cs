// Stand-in for Prism 6 (Prism.Wpf): the modules an application may load.
using System.Collections.Generic;

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IEnumerable<ModuleInfo> GetDependentModules(ModuleInfo moduleInfo);

        IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules);

        void Initialize();

        void AddModule(ModuleInfo moduleInfo);
    }
}
