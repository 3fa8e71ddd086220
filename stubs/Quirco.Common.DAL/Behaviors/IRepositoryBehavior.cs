// Stand-in for the Quirco framework (Quirco.Common.DAL.Behaviors): a behavior the repository context applies to saved entries.
using System.Data.Entity.Infrastructure;

namespace Quirco.Common.DAL.Behaviors
{
    public interface IRepositoryBehavior
    {
        /// <summary>Called for every added, modified or deleted entry before the context saves.</summary>
        void BeforeSave(DbEntityEntry entry);
    }
}
