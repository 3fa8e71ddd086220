// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.Security): the store of users.
using Quirco.Common.DAL.EF.ConflictResolver;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.DAL.EF.Security
{
    public class UserRepository : ConflictResolvingRepository<User>, IUserRepository
    {
        public UserRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
