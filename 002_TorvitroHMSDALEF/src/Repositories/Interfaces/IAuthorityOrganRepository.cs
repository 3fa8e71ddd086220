/*
 * Declares AuthorityOrgan storage access with an exact lookup by code and a search by a query
 * string that returns an array.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IAuthorityOrganRepository : IRepository<AuthorityOrgan>
    {
        AuthorityOrgan GetByCode(string code);

        AuthorityOrgan[] Find(string query);
    }
}
