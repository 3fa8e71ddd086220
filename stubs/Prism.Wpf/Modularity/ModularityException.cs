// Stand-in for Prism 6 (Prism.Wpf): a module that cannot be found, ordered or initialized.
using System;

namespace Prism.Modularity
{
    public class ModularityException : Exception
    {
        public ModularityException(string moduleName, string message, Exception innerException = null)
            : base(message, innerException)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }
}
