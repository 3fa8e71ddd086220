/*
 * Reads stored custom field values for one object. One method picks the foreign key column by
 * placement. The other matches on the generic ObjectId and EntityTypeId pair, which
 * CustomFieldsInitializer fills in. Both return a materialised list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class CustomFieldValueRepository : TorvitroRepository<CustomFieldValue>, ICustomFieldValueRepository
    {
        public List<CustomFieldValue> GetCustomFieldValuesByCustomFieldIdAndRelatedObjectId(CustomFieldPlacement customFieldPlacement, long relatedObjectId, long customFieldId)
        {
            // The placement decides which foreign key column relatedObjectId is compared with, so
            // the same id means a different object for each placement.
            switch (customFieldPlacement)
            {
                case CustomFieldPlacement.GroupBooking:
                    return Data.Where(a => a.CustomFieldId == customFieldId && a.GroupBookingId == relatedObjectId).ToList();

                // Company, agency and company-agency placements all hang off an account, so they
                // share AccountId.
                case CustomFieldPlacement.Company:
                case CustomFieldPlacement.CompanyAgency:
                case CustomFieldPlacement.Agency:
                    return Data.Where(a => a.CustomFieldId == customFieldId && a.AccountId == relatedObjectId).ToList();

                case CustomFieldPlacement.Reservation:
                    return Data.Where(a => a.CustomFieldId == customFieldId && a.ReservationId == relatedObjectId).ToList();

                // Any other placement has no key mapping here and throws.
                default: throw new ArgumentOutOfRangeException("customFieldPlacement");
            }
        }

        public List<CustomFieldValue> GetAllCustomFieldValuesByRelatedObjectId(long relatedObjectId, long entityTypeId)
        {
            // Matches by the ObjectId and EntityTypeId pair rather than a placement-specific key.
            return Data.Where(a => a.ObjectId == relatedObjectId && a.EntityTypeId == entityTypeId).ToList();
        }
        public CustomFieldValueRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
