/*
 * Supplies a fixed list of entity types drawn from the HMS entity, dictionary, store and task
 * namespaces and the shared security entities namespace, for seeding code to use.
 */
using System;
using System.Collections.Generic;

using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.DAL.EF.Seeding
{
    /// <summary>
    /// Holds no state, so the list depends only on the initializer below.
    /// </summary>
    public static class EntityTypes
    {
        /// <summary>
        /// Builds a new list on every call, so a caller can add, remove or reorder entries without
        /// changing what later callers receive. The order is that of the initializer: a first group
        /// from Account to UserProfile, then a mostly alphabetical run from AccessArea to
        /// Workstation, then ConsumableMaterial, Store, TaskType and User. A caller that relies on
        /// that order will see any reordering made here.
        /// </summary>
        public static List<Type> GetEntityTypesWithTags()
        {
            // No type appears twice in this initializer, and List does not reject duplicates, so a
            // type added here that is already present would be returned twice. A type is included
            // only if it is listed here by hand, and removing one drops it from every caller.
            return new List<Type>
            {
                typeof(Account),
                typeof(CompanyProfile),
                typeof(GroupBooking),
                typeof(GuestProfile),
                typeof(RepairRequest),
                typeof(Reservation),
                typeof(ReservationGuest),
                typeof(UserProfile),
                typeof(AccessArea),
                typeof(BookingSource),
                typeof(BusinessUnit),
                typeof(CancellationReason),
                typeof(CleaningType),
                typeof(Country),
                typeof(CountryType),
                typeof(CreditCardTerminal),
                typeof(CreditCardType),
                typeof(CreditLimit),
                typeof(Currency),
                typeof(CustomField),
                typeof(DayType),
                typeof(Department),
                typeof(Discount),
                typeof(DocumentType),
                typeof(EntityType),
                typeof(EntryGoal),
                typeof(Exposure),
                typeof(ExternalDevice),
                typeof(ExternalDeviceInterface),
                typeof(FiscalPrinter),
                typeof(GeoCode),
                typeof(GuaranteeKind),
                typeof(GuestClass),
                typeof(InvoiceType),
                typeof(Language),
                typeof(LoadSegment),
                typeof(Location),
                typeof(ManualRateChangeReason),
                typeof(MarketSegment),
                typeof(OpenCode),
                typeof(Package),
                typeof(PointOfSale),
                typeof(PrintableForm),
                typeof(Property),
                typeof(Rate),
                typeof(RepairType),
                typeof(Report),
                typeof(RevenueType),
                typeof(Room),
                typeof(RoomType),
                typeof(RoomTypeCategory),
                typeof(RoomTypeClass),
                typeof(SeasonCode),
                typeof(ServiceGroup),
                typeof(ServiceItem),
                typeof(StandardFolioPocket),
                typeof(Tag),
                typeof(TagGroup),
                typeof(TaxDefinition),
                typeof(TaxSchema),
                typeof(TrackCode),
                typeof(TransactionCode),
                typeof(TransactionType),
                typeof(TransactionTypeGroup),
                typeof(VisaType),
                typeof(VisitPurpose),
                typeof(WaitList),
                typeof(Workstation),
                typeof(ConsumableMaterial),
                typeof(Store),
                typeof(TaskType),
                typeof(User)
            };
        }

    }
}
