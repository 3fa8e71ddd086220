// Stand-in for the Quirco framework (Quirco.Common.DAL): the store of users.
using Quirco.Common.Entities.Security;

namespace Quirco.Common.DAL
{
    public interface IUserRepository : IRepository<User>
    {
    }
}
