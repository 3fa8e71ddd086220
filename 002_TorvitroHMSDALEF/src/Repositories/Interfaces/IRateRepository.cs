using Quirco.Common.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IRateRepository : IReadonlyPropertySpecificDictionaryRepository<Rate>
    {
        Rate GetDefaultRate(long propertyId);
    }
}
