// Stand-in for the Quirco framework (Quirco.Common.DAL): one unit of work over the data store.
using System;

namespace Quirco.Common.DAL
{
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>Raised when the unit of work is disposed.</summary>
        event EventHandler OnDispose;

        int SaveChanges();

        void SetAutoDetectChangesEnabled(bool enabled);
    }
}
