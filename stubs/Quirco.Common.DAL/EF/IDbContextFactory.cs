// Stand-in for the Quirco framework (Quirco.Common.DAL.EF): creates fresh contexts, e.g. for work outside the caller's unit of work.
namespace Quirco.Common.DAL.EF
{
    public interface IDbContextFactory
    {
        IUnitOfWork CreateContext(bool enableLazyLoading);
    }
}
