/*
 * Declares GuestProfile storage access: filtered lists as entities or as GuestProfileDto, and
 * single lookups by generic number, guid or id, each taking an optional transactions load limit.
 * It also returns one guest profile's visits as GuestVisitDto.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IGuestProfileRepository : IRepository<GuestProfile>
    {
        List<GuestProfile> GetByFilter(BL.Contracts.Clients.GuestProfileFilter filter);

        List<GuestProfileDto> GetDtosByFilter(BL.Contracts.Clients.GuestProfileFilter filter);

        GuestProfile GetByGenericNo(string genericNo, int? requestTransactionsLoadLimit);

        GuestProfile GetByGuid(Guid guid, int? requestTransactionsLoadLimit);

        List<GuestVisitDto> GetGuestVisits(long guestProfileId);

        GuestProfile Get(long id, int? requestTransactionsLoadLimit);
    }
}
