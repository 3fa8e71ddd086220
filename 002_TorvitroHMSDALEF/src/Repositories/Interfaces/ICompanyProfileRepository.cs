/*
 * Declares CompanyProfile storage access: single lookups by generic number or by id, two of which
 * take an optional transaction count, a filtered list, and a company's client visits as
 * GuestVisitDto.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICompanyProfileRepository : IRepository<CompanyProfile>
    {
        CompanyProfile GetByGenericNo(string genericNo, int? transactionCount);

        List<CompanyProfile> GetByFilter(CompanyProfileFilter profileFilter);

        CompanyProfile Get(long id, int? transactionCount);

        List<GuestVisitDto> GetCompanyClients(long id);

        /// <summary>
        /// The id comes back nullable, so the contract allows for no profile matching the given
        /// field type and value.
        /// </summary>
        long? GetCompanyProfileIdByCustomField(CustomFieldType fieldType, CustomFieldValue val);

        CompanyProfile GetCompanyById(long id);
    }
}
