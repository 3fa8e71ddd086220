// Stand-in for Prism 6 (Prism.Wpf): loads modules with the modules they depend on, dependencies
// first, each once: its type is found (from its file when the catalog gives one), an instance is
// made through the service locator (so the container fills its constructor) and initialized.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;

namespace Prism.Modularity
{
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _moduleCatalog;
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// Prism 6's ModuleManager takes an IModuleInitializer, the catalog and a logger, and
        /// raises load events; this stub builds modules through the service locator and raises
        /// none.
        /// </summary>
        public ModuleManager(IModuleCatalog moduleCatalog, IServiceLocator serviceLocator)
        {
            _moduleCatalog = moduleCatalog;
            _serviceLocator = serviceLocator;
        }

        public void Run()
        {
            _moduleCatalog.Initialize();
            Load(_moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList());
        }

        public void LoadModule(string moduleName)
        {
            var module = _moduleCatalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName);
            if (module == null)
                throw new ModularityException(moduleName, $"Module '{moduleName}' was not found in the catalog.");
            Load(new[] { module });
        }

        private void Load(IEnumerable<ModuleInfo> modules)
        {
            foreach (var module in _moduleCatalog.CompleteListWithDependencies(modules).ToList())
            {
                if (module.State == ModuleState.NotStarted)
                    Initialize(module);
            }
        }

        private void Initialize(ModuleInfo moduleInfo)
        {
            moduleInfo.State = ModuleState.Initializing;
            try
            {
                var type = Type.GetType(moduleInfo.ModuleType, name => FindAssembly(name, moduleInfo.Ref), null, true);
                var module = (IModule)_serviceLocator.GetInstance(type);
                module.Initialize();
                moduleInfo.State = ModuleState.Initialized;
            }
            catch (Exception ex)
            {
                // Prism 6 throws its subclass ModuleInitializeException here, not the base type.
                throw new ModularityException(moduleInfo.ModuleName, $"An exception occurred while initializing module '{moduleInfo.ModuleName}': {ex.Message}", ex);
            }
        }

        private static Assembly FindAssembly(AssemblyName name, string moduleRef)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name);
            if (loaded != null)
                return loaded;
            return string.IsNullOrEmpty(moduleRef) ? Assembly.Load(name) : Assembly.LoadFrom(new Uri(moduleRef).LocalPath);
        }
    }
}
