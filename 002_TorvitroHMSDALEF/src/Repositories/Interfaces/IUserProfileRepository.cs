using Quirco.Common.DAL;
using Quirco.Common.Entities.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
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
