/*
 * Makes sure an entity holds one CustomFieldValue for each active, undeleted custom field of its
 * placement. Values that already exist are kept and get fresh object and type ids. Missing ones
 * are added to the entity's collection. Nothing happens for a null entity or for a placement with
 * no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries.Interfaces;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// This class initializes custom fiels with arising entity definition.
    /// E.g. If new custom filed is added to Reservation.cs then his class add new CustomFiledValue  to reservation object.
    /// </summary>
    public static class CustomFieldsInitializer
    {
        public static void Init(ITorvitroUnitOfWork unitOfWork, IHasCustomFieldValues entity, CustomFieldPlacement placement)
        {
            if (entity == null)
            {
                return;
            }

            IList<CustomField> customFields = unitOfWork.CustomFieldRepository.GetCustomFieldsByPlacement(placement);
            if (customFields == null || !customFields.Any())
            {
                return;
            }

            if (entity.CustomFieldValues == null)
            {
                entity.CustomFieldValues = new List<CustomFieldValue>();
            }

            // Inactive or deleted fields are skipped, but values already stored for them stay in
            // the collection.
            foreach (CustomField customField in customFields.Where(cf => cf.IsActive && !cf.DeletedDate.HasValue))
            {
                Type type = entity.GetType();
                CustomFieldValue customFieldValue =
                    entity.CustomFieldValues.FirstOrDefault(cfv => cfv.CustomFieldId == customField.Id);
                // For example, if the entity holds a value for field 5 but not for field 7, the
                // value for field 5 is reused and a new one is added for field 7.
                if (customFieldValue == null)
                {
                    customFieldValue = new CustomFieldValue { CustomFieldId = customField.Id };
                    entity.CustomFieldValues.Add(customFieldValue);
                }
                customFieldValue.ObjectId = entity.Id;
                // The entity type is looked up by the runtime type's full name, once for each
                // field.
                customFieldValue.EntityTypeId = unitOfWork.EntityTypeRepository.GetByEntityTypeName(type.FullName).Id;
            }
        }
    }
}
