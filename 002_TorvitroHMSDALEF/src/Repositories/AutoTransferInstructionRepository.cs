/*
 * Repository for auto-transfer instructions. On top of the shared base repository it adds one
 * query: whether any transaction row references a given instruction id.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;



namespace Torvitro.HMS.DAL.EF.Repositories
{
    using System.Linq;

    using Quirco.Common.Entities.Logging;
    using Quirco.Common.Infrastructure.Exceptions;

    public class AutoTransferInstructionRepository : TorvitroRepository<AutoTransferInstruction>, IAutoTransferInstructionRepository
    {
        public bool HasProducedTransactions(long instructionId)
        {
            // Any is evaluated by the query provider, so no transaction rows are loaded. An id
            // with no referencing transactions, including an id that does not exist, yields false.
            return Context.Transactions.Any(a => a.AutoTransferInstructionId == instructionId);
        }

        public AutoTransferInstructionRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
