// Stand-in for the Quirco framework (Quirco.Common.DAL): how a unit of work joins an ambient transaction.
namespace Quirco.Common.DAL
{
    public enum TransactionScopeMode
    {
        None,
        Required
    }
}
