/*
 * Dictionary repository for task types. Before loading all task types it iterates the task type to
 * consumable material link set, then returns the types ordered by SortOrder. Code and system-code
 * lookups defer to the base class.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TaskTypeRepository : TorvitroDictionaryRepository<TaskType>, ITaskTypeRepository
    {
        protected override IEnumerable<TaskType> GetAllInternal()
        {
            // The link set is iterated before the task types are queried. Its result is discarded,
            // so the call matters only for its effect on the shared Context, and it must stay
            // ahead of the query below.
            Context.TaskTypesConsumableMaterials.Iterate();
            // ToList executes the query at once. Rows with equal SortOrder get no further
            // ordering.
            return Data.OrderBy(ct => ct.SortOrder).ToList();
        }

        public override TaskType GetByCode(string code)
        {            
            return base.GetByCode(code);
        }

        public override TaskType GetBySystemCode(string code)
        {            
            return base.GetBySystemCode(code);
        }

        public TaskTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {                        
        }
    }
}
