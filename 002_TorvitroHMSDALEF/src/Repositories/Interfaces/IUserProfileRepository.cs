/*
 * Repository contract for user profiles that adds a lookup by login, a filtered list, and an
 * optional audit user id for a property.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IUserProfileRepository : IRepository<UserProfile>
    {
        UserProfile GetByLogin(string login);

        IEnumerable<UserProfile> GetByFilter(ProfileFilter filter);

        long? GetAuditUserId(long propertyId);
    }
}
