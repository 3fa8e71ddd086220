/*
 * Declares Invoice storage access, plus a filtered query that returns InvoiceDto projections
 * rather than entities.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IInvoiceRepository : IRepository<Invoice>
    {
        List<InvoiceDto> GetInvoiceDtos(InvoiceFilter filter);
    }
}
