// Stand-in for the Quirco framework (Quirco.Common.DAL): the store of roles.
using Quirco.Common.Entities.Security;

namespace Quirco.Common.DAL
{
    public interface IRoleRepository : IRepository<Role>
    {
    }
}
