// Stand-in for Prism 6 (Prism.Wpf): a list of modules. Initialize loads the entries (InnerLoad,
// for catalogs that find them) once and validates them: names must be unique and dependencies
// must not go round in a circle. A dependency that is not in the catalog is reported when the
// module is loaded.
using System.Collections.Generic;
using System.Linq;

namespace Prism.Modularity
{
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();
        private bool _isLoaded;

        public IEnumerable<ModuleInfo> Modules => _modules;

        public virtual void Initialize()
        {
            if (!_isLoaded)
            {
                InnerLoad();
                _isLoaded = true;
            }
            Validate();
        }

        /// <summary>
        /// Prism's Validate also throws when a dependency is not in the catalog and when a
        /// WhenAvailable module depends on an OnDemand one; this stub checks neither, so a missing
        /// dependency shows up only when the module is loaded.
        /// </summary>
        public virtual void Validate()
        {
            var duplicate = _modules.GroupBy(m => m.ModuleName).FirstOrDefault(g => g.Count() > 1);
            if (duplicate != null)
                throw new ModularityException(duplicate.Key, $"A module with the name '{duplicate.Key}' is in the catalog more than once.");

            var visited = new HashSet<ModuleInfo>();
            foreach (var module in _modules)
                Visit(module, new HashSet<ModuleInfo>(), visited, null, false);
        }

        public virtual ModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
            return this;
        }

        void IModuleCatalog.AddModule(ModuleInfo moduleInfo)
        {
            AddModule(moduleInfo);
        }

        public virtual IEnumerable<ModuleInfo> GetDependentModules(ModuleInfo moduleInfo)
        {
            return moduleInfo.DependsOn.Select(name => FindDependency(moduleInfo, name, true)).ToList();
        }

        /// <summary>
        /// The given modules with every module they depend on, directly or not, dependencies first.
        /// </summary>
        public virtual IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules)
        {
            // Prism validates the catalog here first if it has not yet been validated; this stub
            // does not.
            var result = new List<ModuleInfo>();
            var visited = new HashSet<ModuleInfo>();
            foreach (var module in modules)
                Visit(module, new HashSet<ModuleInfo>(), visited, result, true);
            return result;
        }

        protected virtual void InnerLoad()
        {
        }

        private void Visit(ModuleInfo module, HashSet<ModuleInfo> path, HashSet<ModuleInfo> visited, List<ModuleInfo> result, bool requireDependencies)
        {
            if (visited.Contains(module))
                return;
            if (!path.Add(module))
                throw new ModularityException(module.ModuleName, $"A circular dependency was found at module '{module.ModuleName}'.");

            foreach (var name in module.DependsOn ?? Enumerable.Empty<string>())
            {
                var dependency = FindDependency(module, name, requireDependencies);
                if (dependency != null)
                    Visit(dependency, path, visited, result, requireDependencies);
            }

            path.Remove(module);
            visited.Add(module);
            result?.Add(module);
        }

        private ModuleInfo FindDependency(ModuleInfo module, string name, bool required)
        {
            var dependency = _modules.FirstOrDefault(m => m.ModuleName == name);
            if (dependency == null && required)
                throw new ModularityException(module.ModuleName, $"Module '{module.ModuleName}' depends on module '{name}', which is not in the catalog.");
            return dependency;
        }
    }
}
