/*
 * Declares AutoTransferInstruction storage access, plus a yes-or-no check by instruction id for
 * whether that instruction has produced transactions.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IAutoTransferInstructionRepository : IRepository<AutoTransferInstruction>
    {
        bool HasProducedTransactions(long instructionId);
    }
}
