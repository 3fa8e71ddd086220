/*
 * Presents several Prism module catalogs as one. Every query goes to each inner catalog in the
 * order given to the constructor and concatenates the results. Duplicates are not removed.
 * Enumerations are lazy: the inner catalogs are queried only when the caller iterates. Modules
 * cannot be added through the composite; they must be added to an inner catalog.
 */
using Prism.Modularity;

using System;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public class CompositeModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleCatalog> _catalogs;

        public CompositeModuleCatalog(params IModuleCatalog[] catalogs)
        {
            // The params array is copied into a list, so the catalog set is fixed after
            // construction.
            _catalogs = new List<IModuleCatalog>(catalogs);
        }

        public IEnumerable<ModuleInfo> GetDependentModules(ModuleInfo moduleInfo)
        {
            foreach (var catalog in _catalogs)
            {
                var deps = catalog.GetDependentModules(moduleInfo);
                // A catalog returning null contributes nothing instead of causing a null-reference
                // failure.
                if (deps != null)
                {
                    foreach (var depModuleInfo in deps)
                    {
                        yield return depModuleInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Each inner catalog completes the same input list on its own. A module that two catalogs
        /// both return appears twice in the combined sequence.
        /// </summary>
        public IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules)
        {
            foreach (var catalog in _catalogs)
            {
                var deps = catalog.CompleteListWithDependencies(modules);
                if (deps != null)
                {
                    foreach (var depModuleInfo in deps)
                    {
                        yield return depModuleInfo;
                    }
                }
            }
        }

        public void Initialize()
        {
            // Initializes the inner catalogs one after another in constructor order.
            _catalogs.ForEach(c => c.Initialize());
        }

        public void AddModule(ModuleInfo moduleInfo)
        {
            // Always throws, whatever module is passed.
            throw new NotSupportedException("You should not add module in composite catalog. Use individual catalogs instead");
        }

        public IEnumerable<ModuleInfo> Modules
        {
            get
            {
                foreach (var catalog in _catalogs)
                {
                    foreach (var module in catalog.Modules)
                    {
                        yield return module;
                    }
                }
            }
        }
    }
}
