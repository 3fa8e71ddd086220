/*
 * Projects invoices into InvoiceDto rows, optionally limited to a modification-date window. The
 * projection is part of the database query, so folio, invoice type and currency values are read
 * through navigation properties and flattened into the DTO in one pass.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class InvoiceRepository : TorvitroRepository<Invoice>, IInvoiceRepository
    {
        public List<InvoiceDto> GetInvoiceDtos(InvoiceFilter filter)
        {
            var data = Data;

            // A null range applies no date limit; within a range either bound may be absent, so
            // only DateTimeFrom keeps every invoice modified at or after it.
            if (filter.ModifiedDateRange != null)
            {
                if (filter.ModifiedDateRange.DateTimeFrom.HasValue)
                    data = data.Where(i => i.ModifiedDate >= filter.ModifiedDateRange.DateTimeFrom.Value);

                if (filter.ModifiedDateRange.DateTimeTo.HasValue)
                    data = data.Where(i => i.ModifiedDate < filter.ModifiedDateRange.DateTimeTo.Value);
            }

            // AsNoTracking keeps this read-only listing out of the change tracker; Items and
            // Transactions are assigned as whole collections rather than flattened like the other
            // fields.
            return data
                .AsNoTracking()
                .Select(i => new InvoiceDto()
                {
                    Id = i.Id,
                    GenericNo = i.GenericNo,
                    FolioGenericNo = i.Folio.GenericNo,
                    FolioName = i.Folio.Name,
                    DateFrom = i.DateRange.DateTimeFrom,
                    DateTo = i.DateRange.DateTimeTo,
                    Status = i.Status,
                    Strict = i.Strict,
                    CreatedDate = i.CreatedDate,
                    ModifiedDate = i.ModifiedDate,
                    DeletedDate = i.DeletedDate,
                    CreatedUserId = i.CreatedUserId,
                    ModifiedUserId = i.ModifiedUserId,
                    TypeCode = i.InvoiceType.Code,
                    LocalCurrencyBalance = i.LocalCurrencyBalance,
                    LocalCurrencyCode = i.LocalCurrency.Code,
                    Items = i.Items,
                    Transactions = i.Transactions
                })
                .ToList();
        }

        public InvoiceRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
