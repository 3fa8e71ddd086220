using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ILocationRepository : IReadonlyPropertySpecificDictionaryRepository<Location>
    {
    }
}
