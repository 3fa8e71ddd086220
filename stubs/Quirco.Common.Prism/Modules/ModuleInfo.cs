// Stand-in for the Quirco Prism extensions: Prism module description with the permissions the
// module needs.
using System.Collections.Generic;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Modules
{
    public class ModuleInfo : global::Prism.Modularity.ModuleInfo, IHasRequiredPermissions
    {
        public ModuleInfo()
        {
            RequiredPermissions = new Permission[0];
        }

        public IEnumerable<Permission> RequiredPermissions { get; set; }
    }
}
