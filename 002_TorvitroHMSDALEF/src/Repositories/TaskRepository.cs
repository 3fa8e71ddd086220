/*
 * Repository for task entities. Its Get and GetAll overrides only delegate to the base
 * implementations, so lookups behave exactly as in the base repository.
 */
using System.Linq.Expressions;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;



namespace Torvitro.HMS.DAL.EF.Repositories
{
    using System.Collections.Generic;

    using Torvitro.HMS.Entities;

    using Quirco.Common.Entities.Logging;
    using Quirco.Common.Infrastructure.Exceptions;


    public class TaskRepository : TorvitroRepository<Task>, ITaskRepository
    {
        public override Task Get(long id)
        {            
            // Plain delegation, so any change to the base lookup by id applies here unchanged.
            return base.Get(id);
        }
        
        public override IEnumerable<Task> GetAll()
        {
            // Returns the base result as is, with no extra filtering or ordering.
            return base.GetAll();
        }

        public TaskRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
