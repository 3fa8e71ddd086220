using Quirco.Common.DAL;
using Quirco.Common.Entities.Logging;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IInvoiceBlankRepository : IRepository<InvoiceBlank>
    {
    }
}
