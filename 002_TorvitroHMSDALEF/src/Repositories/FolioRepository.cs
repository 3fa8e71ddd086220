/*
 * Reads hotel folios, meaning accounts whose pockets hold transactions, through the repository's
 * Entity Framework context. It also finds folios by a guest, company profile, transaction or
 * shared booking. The main Get loads the folio and its pockets and can add transactions, invoices
 * and other collections. With a limit it loads only the newest transactions and keeps per-pocket
 * totals for the rest. Most lookups first find a folio Id and then call Get with that Id. Get
 * records each folio's and pocket's balances as read in InitialBalance. Only Get(string, true)
 * builds its result through Include instead, so it sets no InitialBalance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.Entities;
using System.Data.Entity;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Infrastructure.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class FolioRepository : TorvitroRepository<Folio>, IFolioRepository
    {
        public FolioRepository(IUnitOfWork repositoryContext, Quirco.Common.DAL.Merging.IEntityMerger merger, 
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) 
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #region implementation of IFolioRepository

        /// <summary>
        /// Plain lookup by Id always does a full load with no transaction limit.
        /// </summary>
        public override Folio Get(long id)
        {
            return Get(id, true);
        }

        /// <summary>
        /// Throws ApplicationException when no folio has this Id, so it never returns null. Pockets
        /// are loaded in every case; fullLoad adds the other collections. A non-null limit caps how
        /// many transactions are loaded.
        /// </summary>
        public Folio Get(long id, bool fullLoad,int? limit=null)
        {
            var result = Data.FirstOrDefault(i => i.Id == id);
            if (result == null)
            {
                throw new ApplicationException(string.Format("Folio with ID={0} not found", id));
            }
            // Pockets are loaded before the fullLoad branch because the summary assignment and the
            // balance snapshot below both walk result.Pockets.
            Context.Entry(result).Collection(f => f.Pockets).Load();
            if (fullLoad)
            {
                Context.Entry(result).Reference(r => r.MarketingData).Load();
                // The query spans every pocket of the folio, so the limit applies to the folio as
                // a whole, not to each pocket.
                var transactions = Context.Set<Transaction>().
                        Include(t => t.LastFiscalOperation).
                        Include(t => t.LastPostFiscalOperation).
                        Where(a => a.FolioPocket.FolioId == result.Id);
                if (limit == null)
                {
                    // The Iterate result is not kept, so these queries matter only for the
                    // entities they bring into Context.
                    transactions.Iterate();
                }
                else
                {
                    // One descending order by Id feeds both Take and Skip, so the loaded and the
                    // summarized transactions split one sequence without overlap. LINQ to Entities
                    // also needs an ordered query before Skip.
                    transactions = transactions.OrderByDescending(t => t.Id);
                    transactions.Take(limit.Value).Iterate();
                    // Example: with limit 50 and 120 folio transactions, the newest 50 by Id are
                    // loaded. The other 70 are grouped by pocket. A pocket holding 3 of them, a
                    // revenue row of 100 and two payment rows of 20 and 10, gets count 3, revenue
                    // sum 100 and payments sum 30. Local-currency and original-currency sums are
                    // kept apart.
                    var folioPocketSummary = transactions.Skip(limit.Value).
                        GroupBy(t => t.FolioPocketId).
                        Select(x => new
                                        {
                                            FolioPocketId = x.Key,
                                            Summary = new FolioPocketSummary
                                                          {
                                                              NotLoadedTransactionsDate = x.Max(t => t.PostedDate).Value,
                                                              NotLoadedTransactionsCount = x.Count(),
                                                              NotLoadedRevenueSum = x.Where(t => t.TransactionCode.IsRevenue).Sum(t => t.LocalCurrencyAmount),
                                                              NotLoadedPaymentsSum = x.Where(t => !t.TransactionCode.IsRevenue).Sum(t => t.LocalCurrencyAmount),
                                                              NotLoadedRevenueCurrencySum = x.Where( t => t.TransactionCode.IsRevenue).Sum(t => t.Amount),
                                                              NotLoadedPaymentsCurrencySum = x.Where(t => !t.TransactionCode.IsRevenue).Sum(t => t.Amount)
                                                          }
                                        }).ToList();
                    // Pockets with no skipped transactions keep whatever Summary they already had.
                    // First finds a match because every grouped pocket belongs to this folio and
                    // all its pockets were loaded above.
                    foreach (var pocketSummary in folioPocketSummary)
                    {
                        result.Pockets.First(p => p.Id == pocketSummary.FolioPocketId).Summary = pocketSummary.Summary;
                    }
                }
                Context.Entry(result).Collection(f => f.CreditCardOperations).Load();
                Context.Entry(result).Collection(i => i.TransferInstructions).Load();
                Context.Entry(result).Collection(i => i.IncomingTransferInstructions).Load();
                Context.Entry(result).Collection(i => i.Services).Load();
                Context.Entry(result).Collection(f => f.Contracts).Load();

                // Invoices are assigned from a separate query so each one comes with its
                // InvoiceBlank.
                result.Invoices =
                    Context.Set<Invoice>().
                    Where(i => i.FolioId == id)
                    .Include(i => i.InvoiceBlank).ToList();
                // The invoice transaction and blank status log queries run only when the folio has
                // at least one invoice. Like the transaction query, their results are only
                // iterated.
                if (result.Invoices != null && result.Invoices.Any())
                {
                    Context.Set<InvoiceTransaction>()
                        .Where(it => it.Invoice.FolioId == id)
                        .Iterate();
                    Context.Set<InvoiceBlankStatusChangeLog>().Where(it => it.InvoiceBlank.Invoices.Any(inv => inv.FolioId == id)).Iterate();
                }
            }
            // Copies the four stored local-currency totals into InitialBalance as they were read.
            // The same is done for each pocket, in both load modes.
            result.InitialBalance = new FinancialAccountBalance
            {
                LocalCurrencyBalance = result.LocalCurrencyBalance, 
                LocalCurrencyBalanceForecast = result.LocalCurrencyBalanceForecast, 
                LocalCurrencyPaymentsAmount = result.LocalCurrencyPaymentsAmount,
                LocalCurrencyStayAmount = result.LocalCurrencyStayAmount
            };
            if (result.Pockets != null)
            {
                foreach (var fp in result.Pockets)
                {
                    fp.InitialBalance = new FinancialAccountBalance
                    {
                        LocalCurrencyBalance = fp.LocalCurrencyBalance, 
                        LocalCurrencyBalanceForecast = fp.LocalCurrencyBalanceForecast, 
                        LocalCurrencyPaymentsAmount = fp.LocalCurrencyPaymentsAmount,
                        LocalCurrencyStayAmount = fp.LocalCurrencyStayAmount
                    };                   
                }
            }
            return result;
        }

        /// <summary>
        /// A folio with no Processed transactions in the property has no group, so it is never
        /// listed.
        /// </summary>
        public List<string> GetNonZeroBalanceClosedFolios(long propertyId)
        {
            // Any status other than Open counts as closed. Only Processed transactions of the
            // property add to the sum, and a folio is listed when that sum is not zero.
            return
                (Context as TorvitroContext).Transactions
                .Where(t => t.PropertyId == propertyId && t.FolioPocket.Folio.Status != FolioStatus.Open.Code && t.Status == TransactionStatus.Processed.Code)
                .GroupBy(t => t.FolioPocket.Folio)
                .Select(g => new {GenericNo = g.Key.GenericNo, Sum = g.Sum(t => t.LocalCurrencyAmount)})
                .Where(f => f.Sum != 0)
                .Select(f => f.GenericNo)
                .ToList();
        }

        /// <summary>
        /// The folio type picks which owner table to search. Null is returned when no owner row
        /// points at the folio. Any type without a case below throws NotSupportedException.
        /// </summary>
        public FolioOwnerInfo GetOwnerInfo(long folioId, FolioType folioType)
        {
            var context = (TorvitroContext)Context;
            switch (folioType)
            {
                case FolioType.Company:
                    return context.CompanyProfiles.Where(c => c.FolioId == folioId).
                        Select(c => new FolioOwnerInfo
                        {
                            OwnerType = folioType,
                            Id = c.Id,
                            Status = c.Status
                        }).FirstOrDefault();

                case FolioType.FolioHolder:
                    return context.GuestProfiles.Where(c => c.FolioId == folioId).
                        Select(c => new FolioOwnerInfo
                        {
                            OwnerType = folioType,
                            Id = c.Id,
                            Status = c.Status
                        }).FirstOrDefault();

                case FolioType.GroupBooking:
                    return context.GroupBookings.Where(c => c.FolioId == folioId).
                        Select(c => new FolioOwnerInfo
                        {
                            OwnerType = folioType,
                            Id = c.Id,
                            Status = c.Status
                        }).FirstOrDefault();

                case FolioType.Stay:
                    return context.Reservations.Where(c => c.FolioId == folioId).
                        Select(c => new FolioOwnerInfo
                        {
                            OwnerType = folioType,
                            Id = c.Id,
                            Status = c.Status
                        }).FirstOrDefault();

                default:
                    throw new NotSupportedException(string.Format("Folio type is not supported: {0}", folioType));
            }
        }

        /// <summary>
        /// Returns null when no folio has this GenericNo. The full path reads the folio a second
        /// time with pockets, transactions and invoices included. It does not go through Get(long,
        /// bool), so it loads no other collections and sets no InitialBalance. The light path calls
        /// Get with the found Id.
        /// </summary>
        public Folio Get(string genericNo, bool fullLoad)
        {
            var folioId = Data.Where(f => f.GenericNo == genericNo).Select(f => (long?)f.Id).FirstOrDefault();
            if (folioId == null) return null;
            return fullLoad
                ? Data.Include("Pockets.Transactions").Include("Invoices").FirstOrDefault(d => d.GenericNo == genericNo)
                : Get(folioId.Value, false);
        }

        /// <summary>
        /// The Id is first tried as a reservation guest, and that guest's reservation folio is
        /// used. A result of 0 means no match and falls back to a guest profile with the same Id,
        /// whose null FolioId also becomes 0. Example: Id 15 is no reservation guest but is a
        /// profile with FolioId 88, so the result is Get(88), a full load.
        /// </summary>
        public Folio GetByGuestInfoBaseId(long guestInfoBaseId)
        {
            var result = ((TorvitroContext)Context).ReservationGuests.Where(rg => rg.Id == guestInfoBaseId).Select(rg => rg.Reservation.FolioId).FirstOrDefault();
            if (result == 0)
                result = (((TorvitroContext)Context).GuestProfiles.Where(rg => rg.Id == guestInfoBaseId).Select(rg => rg.FolioId)).FirstOrDefault().GetValueOrDefault();
            
            return 
                result != 0
                ? Get(result)
                : null;
        }

        /// <summary>
        /// With lookActiveReservations, an Open folio whose reservations include a guest with this
        /// Guid is tried first. Otherwise, or when none is found, the guest profile's folio is
        /// used. A found folio is loaded light, without its collections.
        /// </summary>
        public Folio GetByGuestGuid(Guid guid, bool lookActiveReservations)
        {
            var folioId = (lookActiveReservations ?
                Data.Where(f => f.Status == FolioStatus.Open.Code && f.Reservations.Any(r=>r.ReservationGuests.Any(g => g.Guid == guid)))
                    .Select(f => f.Id).FirstOrDefault() : 
                0);
            if (folioId == 0)
                folioId = ((TorvitroContext)Context).GuestProfiles.Where(rg => rg.Guid == guid).Select(rg => rg.FolioId).FirstOrDefault().GetValueOrDefault();
            return
                folioId != 0
                ? Get(folioId, false)
                : null;
        }

        /// <summary>
        /// Distinct makes a folio appear once even when several of the given transactions lie in
        /// its pockets. An empty array gives an empty list.
        /// </summary>
        public List<Folio> GetByTransactionIds(long[] transactionIds)
        {
            return
                ((TorvitroContext) Context).Transactions.Where(t => transactionIds.Contains(t.Id))
                .Select(t => t.FolioPocket.Folio).Distinct()
                .Include("Pockets.Transactions")
                .ToList();
        }

        /// <summary>
        /// Each given id matches as a prefix: "AB" matches the external ids "AB-1" and "ABC".
        /// </summary>
        public List<Folio> GetByTransactionExternalIds(string[] transactionExternalIds)
        {
            return
                ((TorvitroContext)Context).Transactions.Where(t => transactionExternalIds.Any(eid=>t.ExternalId.StartsWith(eid)))
                .Select(t => t.FolioPocket.Folio).Distinct()
                .Include("Pockets.Transactions")
                .ToList();
        }

        /// <summary>
        /// Gives a list with at most one folio, the one holding the transaction, with its pockets
        /// and their transactions included.
        /// </summary>
        public List<Folio> GetTransactionFolio(long tranId)
        {
            return
                ((TorvitroContext)Context).Transactions.Where(t => t.Id == tranId)
                .Select(t => t.FolioPocket.Folio).Distinct()
                .Include("Pockets.Transactions")
                .ToList();
        }

        /// <summary>
        /// Finds folios holding transactions whose OriginTransactionId is the given Id, rather than
        /// the transaction itself.
        /// </summary>
        public List<Folio> GetReferencingFolios(long tranId)
        {
            return
                ((TorvitroContext)Context).Transactions.Where(t => t.OriginTransactionId == tranId)
                .Select(t => t.FolioPocket.Folio).Distinct()
                .Include("Pockets.Transactions")
                .ToList();
        }

        /// <summary>
        /// Returns null both when no company profile has this Id and when the profile has no folio.
        /// </summary>
        public Folio GetByCompanyProfileId(long accountId)
        {
            var folioId = Context.Set<CompanyProfile>().Where(cp => cp.Id == accountId).Select(cp => cp.FolioId).FirstOrDefault();
            return
                folioId != null
                ? Get(folioId.Value, false)
                : null;
        }

        /// <summary>
        /// Walks from the shared booking's timelines to their reservations and keeps only those in
        /// an in-house state. Each reservation's folio is projected with its pocket balances and
        /// credit limits. Type is always Stay, since every folio is reached through a reservation.
        /// </summary>
        public List<FolioInfo> GetFoliosBySharedBookingId(long sharedBookingId)
        {
            return
                ((TorvitroContext)Context).SharedTimelines.Where(st => st.SharedBookingId == sharedBookingId)
                .SelectMany(st=>st.Timelines).Select(t=>t.Reservation).Where(r => ReservationStatus.InHouseStates.Contains(r.Status)).Distinct()
                .Select(reservation=>new FolioInfo()
                                    {
                                        FolioId = reservation.Folio.Id
                                        , GenericNo = reservation.Folio.GenericNo
                                        , LocalCurrencyBalance = reservation.Folio.LocalCurrencyBalance
                                        , LocalCurrencyId = reservation.Folio.LocalCurrencyId
                                        , Name = reservation.Folio.Name
                                        , Status = reservation.Folio.Status
                                        , Type = FolioType.Stay
                                        , Pockets = reservation.Folio.Pockets.Select(x=>new FolioPocketInfo()
                                            {
                                                FolioPocketId = x.Id,
                                                Name = x.Name,
                                                StandardFolioPocketId = x.StandardFolioPocketId,
                                                LocalCurrencyBalance = x.LocalCurrencyBalance,
                                                CreditLimitAmount = x.CreditLimitAmount
                                            }).ToList()
                                    }).ToList();
        }

        #endregion
    }
}
