using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Enums;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ILocationRepository : IReadonlyPropertySpecificDictionaryRepository<Location>
    {
    }
}
