/*
 * Declares CustomFieldValue storage access with two list queries keyed by a related object id. The
 * first also narrows by placement and custom field id, and the second by entity type id.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ICustomFieldValueRepository : IRepository<CustomFieldValue>
    {
        List<CustomFieldValue> GetCustomFieldValuesByCustomFieldIdAndRelatedObjectId(CustomFieldPlacement customFieldPlacement, long relatedObjectId, long customFieldId);

        List<CustomFieldValue> GetAllCustomFieldValuesByRelatedObjectId(long relatedObjectId, long entityTypeId);
    }
}
