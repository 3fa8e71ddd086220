// Stand-in for the Quirco Prism extensions: adding a module class to the catalog with its
// initialization mode and required permissions.
using Prism.Modularity;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Modules
{
    public static class ModuleCatalogExtensions
    {
        public static ModuleCatalog AddModule<TModule>(this ModuleCatalog catalog, InitializationMode initializationMode, Permission[] requiredPermissions = null)
            where TModule : IModule
        {
            var type = typeof(TModule);
            return catalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName, requiredPermissions)
            {
                InitializationMode = initializationMode
            });
        }
    }
}
