/*
 * Serves the property dictionary and a summary of room counts per property. Loading all properties
 * also attaches each property's custom field values. Those values are found through the entity
 * type registered under Property's full type name. Each property is then passed to
 * CustomFieldsInitializer with the property detail placement.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class PropertyRepository : TorvitroDictionaryRepository<Property>, IPropertyRepository
    {
        protected override IEnumerable<Property> GetAllInternal()
        {
            var props = Data.OrderBy(d => d.SortOrder).Include(p => p.GuestClasses).ToList();
            // The base Context is cast to TorvitroContext to reach the other repositories; a
            // context of any other type throws InvalidCastException here.
            var ctx = (TorvitroContext)Context;
            foreach (var a in props)
            {
                if (a != null)
                {
                    var typeId = ctx.EntityTypeRepository.GetByEntityTypeName(typeof(Property).FullName).Id;
                    a.CustomFieldValues =
                        ctx.CustomFieldValueRepository.GetAllCustomFieldValuesByRelatedObjectId(a.Id, typeId);
                    CustomFieldsInitializer.Init(ctx, a, CustomFieldPlacement.PropertyDetail);
                }
            }

            return props;
        }

        public List<PropertyInfo> GetPropertyInfos()
        {
            // The projection is part of the query, so rooms are counted without being loaded. Only
            // rooms with no DeletedDate count. Example: 7 standard rooms, 2 components, 1 lodging
            // and one deleted room give 7, 2 and 1; house-class rooms fall in no count.
            return Data.Select(p =>
                new PropertyInfo
                {
                    Code = p.Code,
                    Name = p.Name,
                    TotalReservableRooms = p.Rooms.Count(r => r.RoomType.RoomTypeClass.SystemCode != RoomTypeClass.SysHouse
                                                              && r.RoomType.RoomTypeClass.SystemCode != RoomTypeClass.SysComponent && r.RoomType.RoomTypeClass.SystemCode != RoomTypeClass.SysLodging
                                                              && r.DeletedDate == null),
                    TotalReservableComponents =
                        p.Rooms.Count(r => r.RoomType.RoomTypeClass.SystemCode == RoomTypeClass.SysComponent
                                           && r.DeletedDate == null),
                    TotalLodgings = p.Rooms.Count(r => r.RoomType.RoomTypeClass.SystemCode == RoomTypeClass.SysLodging
                                                      && r.DeletedDate == null)
                }).ToList();
        }

        public PropertyRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
