/*
 * Declares CustomField dictionary access, plus a query that returns the fields for one
 * CustomFieldPlacement as an IList.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICustomFieldRepository : IReadonlyPropertySpecificDictionaryRepository<CustomField>
    {
        IList<CustomField> GetCustomFieldsByPlacement(CustomFieldPlacement customFieldPlacement);
    }
}
