// Stand-in for the Quirco framework (Quirco.Common.DAL): creates units of work.
namespace Quirco.Common.DAL
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create(TransactionScopeMode transactionMode = TransactionScopeMode.None, bool autoDetectChanges = false);
    }
}
