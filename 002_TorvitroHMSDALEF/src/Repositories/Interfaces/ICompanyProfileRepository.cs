using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICompanyProfileRepository : IRepository<CompanyProfile>
    {
        CompanyProfile GetByGenericNo(string genericNo, int? transactionCount);

        List<CompanyProfile> GetByFilter(CompanyProfileFilter profileFilter);

        CompanyProfile Get(long id, int? transactionCount);

        List<GuestVisitDto> GetCompanyClients(long id);

        long? GetCompanyProfileIdByCustomField(CustomFieldType fieldType, CustomFieldValue val);

        CompanyProfile GetCompanyById(long id);
    }
}
