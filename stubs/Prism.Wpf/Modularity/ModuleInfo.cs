// Stand-in for Prism 6 (Prism.Wpf): a module's catalog entry: its name, assembly-qualified type,
// the names of the modules it depends on, when it loads, and the file it comes from (Ref).
using System.Collections.ObjectModel;

namespace Prism.Modularity
{
    public class ModuleInfo
    {
        public ModuleInfo()
        {
            DependsOn = new Collection<string>();
        }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; set; }

        public InitializationMode InitializationMode { get; set; }

        public string Ref { get; set; }

        public ModuleState State { get; set; }
    }
}
