/*
 * Declares Property storage access, plus a query with no parameters that returns a list of
 * PropertyInfo projections.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyRepository : IRepository<Property>
    {
        List<PropertyInfo> GetPropertyInfos();
    }
}
