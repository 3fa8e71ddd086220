// Stand-in for the Quirco Prism extensions: a module that loads only for users holding all of
// its permissions.
using System.Collections.Generic;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Modules
{
    public interface IHasRequiredPermissions
    {
        IEnumerable<Permission> RequiredPermissions { get; }
    }
}
