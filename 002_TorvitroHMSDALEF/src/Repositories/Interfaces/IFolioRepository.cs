/*
 * Declares Folio storage access: single folios by id, generic number, guest info base id, guest
 * guid or company profile id, and lists keyed by transaction ids, external transaction ids, one
 * transaction or a shared booking. It also declares owner info for a folio id with a FolioType,
 * and the closed folios with a non-zero balance, returned as strings.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IFolioRepository : IRepository<Folio>
    {
        /// <summary>
        /// limit defaults to null, so callers that pass only id and fullLoad still compile against
        /// this overload.
        /// </summary>
        Folio Get(long id, bool fullLoad,int? limit=null);

        List<string> GetNonZeroBalanceClosedFolios(long propertyId);

        FolioOwnerInfo GetOwnerInfo(long folioId, FolioType folioType);

        Folio Get(string genericNo, bool fullLoad);

        Folio GetByGuestInfoBaseId(long guestInfoBaseId);

        Folio GetByGuestGuid(Guid guid, bool lookActiveReservations);

        List<Folio> GetByTransactionIds(long[] transactionIds);

        List<Folio> GetByTransactionExternalIds(string[] transactionExternalIds);

        List<Folio> GetTransactionFolio(long tranId);

        List<Folio> GetReferencingFolios(long tranId);

        Folio GetByCompanyProfileId(long accountId);

        List<FolioInfo> GetFoliosBySharedBookingId(long sharedBookingId);
    }
}
