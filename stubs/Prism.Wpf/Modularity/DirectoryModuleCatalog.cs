// Stand-in for Prism 6 (Prism.Wpf): a catalog of the modules found in the assemblies of a folder.
// Assemblies the application has already loaded, and files that are not .NET assemblies, are
// passed over; every public non-abstract IModule class found is listed with the name, mode and
// dependencies its ModuleAttribute and ModuleDependencyAttributes give.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Prism.Modularity
{
    public class DirectoryModuleCatalog : ModuleCatalog
    {
        public string ModulePath { get; set; }

        protected override void InnerLoad()
        {
            if (string.IsNullOrEmpty(ModulePath))
                throw new InvalidOperationException("The ModulePath cannot be null or empty.");
            if (!Directory.Exists(ModulePath))
                throw new InvalidOperationException($"Directory {ModulePath} was not found.");

            var loadedFiles = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Select(a => Path.GetFileName(a.Location))
                .ToList();

            foreach (var file in Directory.GetFiles(ModulePath, "*.dll"))
            {
                if (loadedFiles.Contains(Path.GetFileName(file), StringComparer.OrdinalIgnoreCase))
                    continue;

                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }

                foreach (var type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IModule).IsAssignableFrom(t)))
                    AddModule(CreateModuleInfo(type, file));
            }
        }

        private static ModuleInfo CreateModuleInfo(Type type, string file)
        {
            var module = type.GetCustomAttribute<ModuleAttribute>();
            return new ModuleInfo
            {
                ModuleName = module?.ModuleName ?? type.Name,
                ModuleType = type.AssemblyQualifiedName,
                InitializationMode = module != null && module.OnDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable,
                DependsOn = new Collection<string>(type.GetCustomAttributes<ModuleDependencyAttribute>().Select(d => d.ModuleName).ToList()),
                Ref = new Uri(Path.GetFullPath(file)).AbsoluteUri
            };
        }
    }
}
