/*
 * Maps each dictionary list view model type to the permission needed to manage that dictionary. It
 * resolves the permission for a given type by walking up the type's inheritance chain. The table
 * is filled once in the static constructor and is only read afterwards through
 * GetManagementPermission. Because the lookup climbs base types, a subclass of a registered list
 * view model gets its parent's permission unless it is registered itself. A type with no
 * registered ancestor yields null.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
  /// <summary>
  /// Holds no instance state; all of its members are static.
  /// </summary>
  public class DictionaryPermissionResolver
  {
    /// <summary>
    /// Keys are exact runtime types, not names. A type may appear only once, because Dictionary.Add
    /// throws ArgumentException on a duplicate key. Inside the static constructor that exception
    /// surfaces as a TypeInitializationException on first use of the class.
    /// </summary>
    private static Dictionary<Type,Permission> _managementPermissions=new Dictionary<Type, Permission>();

    /// <summary>
    /// Runs once, before the first call to GetManagementPermission, so the table is complete before
    /// any lookup happens. The order of entries has no effect on lookups.
    /// </summary>
    static DictionaryPermissionResolver()
    {
      // Each line pairs one list view model type with its permission from TorvitroPermission. A
      // new dictionary list without a line here resolves to null, unless one of its base classes
      // is listed.
      _managementPermissions.Add(typeof(AccessAreaListViewModel), TorvitroPermission.Administration_Dictionaries_AccessArea);
_managementPermissions.Add(typeof(BookingSourceListViewModel), TorvitroPermission.Administration_Dictionaries_BookingSource);
_managementPermissions.Add(typeof(BusinessUnitListViewModel), TorvitroPermission.Administration_Dictionaries_BusinessUnit);
_managementPermissions.Add(typeof(CancellationReasonListViewModel), TorvitroPermission.Administration_Dictionaries_CancellationReason);
_managementPermissions.Add(typeof(CleaningRefusalTypeListViewModel), TorvitroPermission.Administration_Dictionaries_CleaningRefusalType);
_managementPermissions.Add(typeof(CleaningTypeListViewModel), TorvitroPermission.Administration_Dictionaries_CleaningType);
_managementPermissions.Add(typeof(CountryListViewModel), TorvitroPermission.Administration_Dictionaries_Country);
_managementPermissions.Add(typeof(CountryTypeListViewModel), TorvitroPermission.Administration_Dictionaries_CountryType);
_managementPermissions.Add(typeof(CreditCardTerminalListViewModel), TorvitroPermission.Administration_Dictionaries_CreditCardTerminal);
_managementPermissions.Add(typeof(CreditCardTypeListViewModel), TorvitroPermission.Administration_Dictionaries_CreditCardType);
_managementPermissions.Add(typeof(CreditLimitListViewModel), TorvitroPermission.Administration_Dictionaries_CreditLimit);
_managementPermissions.Add(typeof(CurrencyListViewModel), TorvitroPermission.Administration_Dictionaries_Currency);
// Registers the custom field list view model of this module. A class deriving from it would also
// resolve to this permission through the base-type walk.
_managementPermissions.Add(typeof(CustomFieldListViewModel), TorvitroPermission.Administration_Dictionaries_CustomField);
_managementPermissions.Add(typeof(DayTypeListViewModel), TorvitroPermission.Administration_Dictionaries_DayType);
_managementPermissions.Add(typeof(DepartmentListViewModel), TorvitroPermission.Administration_Dictionaries_Department);
_managementPermissions.Add(typeof(DiscountListViewModel), TorvitroPermission.Administration_Dictionaries_Discount);
_managementPermissions.Add(typeof(DocumentTypeListViewModel), TorvitroPermission.Administration_Dictionaries_DocumentType);
_managementPermissions.Add(typeof(EntityTypeListViewModel), TorvitroPermission.Administration_Dictionaries_EntityType);
_managementPermissions.Add(typeof(EntryGoalListViewModel), TorvitroPermission.Administration_Dictionaries_EntryGoal);
_managementPermissions.Add(typeof(EventTypeListViewModel), TorvitroPermission.Administration_Dictionaries_EventType);
_managementPermissions.Add(typeof(ExposureListViewModel), TorvitroPermission.Administration_Dictionaries_Exposure);
_managementPermissions.Add(typeof(ExternalDeviceListViewModel), TorvitroPermission.Administration_Dictionaries_ExternalDevice);
_managementPermissions.Add(typeof(ExternalDeviceInterfaceListViewModel), TorvitroPermission.Administration_Dictionaries_ExternalDeviceInterface);
_managementPermissions.Add(typeof(FiscalPrinterListViewModel), TorvitroPermission.Administration_Dictionaries_FiscalPrinter);
_managementPermissions.Add(typeof(GeoCodeListViewModel), TorvitroPermission.Administration_Dictionaries_GeoCode);
_managementPermissions.Add(typeof(GuaranteeKindListViewModel), TorvitroPermission.Administration_Dictionaries_GuaranteeKind);
_managementPermissions.Add(typeof(GuestClassListViewModel), TorvitroPermission.Administration_Dictionaries_GuestClass);
_managementPermissions.Add(typeof(InvoiceTypeListViewModel), TorvitroPermission.Administration_Dictionaries_InvoiceType);
_managementPermissions.Add(typeof(LanguageListViewModel), TorvitroPermission.Administration_Dictionaries_Language);
_managementPermissions.Add(typeof(LoadSegmentListViewModel), TorvitroPermission.Administration_Dictionaries_LoadSegment);
_managementPermissions.Add(typeof(LocationListViewModel), TorvitroPermission.Administration_Dictionaries_Location);
_managementPermissions.Add(typeof(ManualRateChangeReasonListViewModel), TorvitroPermission.Administration_Dictionaries_ManualRateChangeReason);
_managementPermissions.Add(typeof(MarketSegmentListViewModel), TorvitroPermission.Administration_Dictionaries_MarketSegment);
_managementPermissions.Add(typeof(OpenCodeListViewModel), TorvitroPermission.Administration_Dictionaries_OpenCode);
_managementPermissions.Add(typeof(PackageListViewModel), TorvitroPermission.Administration_Dictionaries_Package);
_managementPermissions.Add(typeof(PointOfSaleListViewModel), TorvitroPermission.Administration_Dictionaries_PointOfSale);
_managementPermissions.Add(typeof(PrintableFormListViewModel), TorvitroPermission.Administration_Dictionaries_PrintableForm);
_managementPermissions.Add(typeof(PropertyListViewModel), TorvitroPermission.Administration_Dictionaries_Property);
_managementPermissions.Add(typeof(RateListViewModel), TorvitroPermission.Administration_Dictionaries_Rate);
_managementPermissions.Add(typeof(RepairTypeListViewModel), TorvitroPermission.Administration_Dictionaries_RepairType);
_managementPermissions.Add(typeof(ReportListViewModel), TorvitroPermission.Administration_Dictionaries_Report);
_managementPermissions.Add(typeof(RevenueTypeListViewModel), TorvitroPermission.Administration_Dictionaries_RevenueType);
// The room, room type, room type category and room type class lists are separate keys. Even if one
// derived from another, it would still resolve to its own entry, because the exact type is tried
// before any base.
_managementPermissions.Add(typeof(RoomListViewModel), TorvitroPermission.Administration_Dictionaries_Room);
_managementPermissions.Add(typeof(RoomTypeListViewModel), TorvitroPermission.Administration_Dictionaries_RoomType);
_managementPermissions.Add(typeof(RoomTypeCategoryListViewModel), TorvitroPermission.Administration_Dictionaries_RoomTypeCategory);
_managementPermissions.Add(typeof(RoomTypeClassListViewModel), TorvitroPermission.Administration_Dictionaries_RoomTypeClass);
_managementPermissions.Add(typeof(SeasonCodeListViewModel), TorvitroPermission.Administration_Dictionaries_SeasonCode);
_managementPermissions.Add(typeof(ServiceGroupListViewModel), TorvitroPermission.Administration_Dictionaries_ServiceGroup);
_managementPermissions.Add(typeof(ServiceItemListViewModel), TorvitroPermission.Administration_Dictionaries_ServiceItem);
_managementPermissions.Add(typeof(StandardFolioPocketListViewModel), TorvitroPermission.Administration_Dictionaries_StandardFolioPocket);
_managementPermissions.Add(typeof(TagListViewModel), TorvitroPermission.Administration_Dictionaries_Tag);
_managementPermissions.Add(typeof(TagGroupListViewModel), TorvitroPermission.Administration_Dictionaries_TagGroup);
_managementPermissions.Add(typeof(TaxDefinitionListViewModel), TorvitroPermission.Administration_Dictionaries_TaxDefinition);
_managementPermissions.Add(typeof(TaxSchemaListViewModel), TorvitroPermission.Administration_Dictionaries_TaxSchema);
_managementPermissions.Add(typeof(TrackCodeListViewModel), TorvitroPermission.Administration_Dictionaries_TrackCode);
_managementPermissions.Add(typeof(TransactionCodeListViewModel), TorvitroPermission.Administration_Dictionaries_TransactionCode);
_managementPermissions.Add(typeof(TransactionTypeListViewModel), TorvitroPermission.Administration_Dictionaries_TransactionType);
_managementPermissions.Add(typeof(TransactionTypeGroupListViewModel), TorvitroPermission.Administration_Dictionaries_TransactionTypeGroup);
_managementPermissions.Add(typeof(VisaTypeListViewModel), TorvitroPermission.Administration_Dictionaries_VisaType);
_managementPermissions.Add(typeof(VisitPurposeListViewModel), TorvitroPermission.Administration_Dictionaries_VisitPurpose);
_managementPermissions.Add(typeof(WaitListListViewModel), TorvitroPermission.Administration_Dictionaries_WaitList);
_managementPermissions.Add(typeof(WorkstationListViewModel), TorvitroPermission.Administration_Dictionaries_Workstation);
_managementPermissions.Add(typeof(ConsumableMaterialListViewModel), TorvitroPermission.Administration_Dictionaries_ConsumableMaterial);
_managementPermissions.Add(typeof(StoreListViewModel), TorvitroPermission.Administration_Dictionaries_Store);
// This is the last registration. New entries can go anywhere in this block as long as no type is
// repeated.
_managementPermissions.Add(typeof(TaskTypeListViewModel), TorvitroPermission.Administration_Dictionaries_TaskType);

    }

    /// <summary>
    /// Returns the permission for the given type or for its nearest registered ancestor. Example:
    /// for a class Special that derives from RoomListViewModel and has no entry of its own, the
    /// first lookup misses. The loop then moves to RoomListViewModel, finds
    /// Administration_Dictionaries_Room and stops.
    /// </summary>
    public static Permission GetManagementPermission(Type viewModelListType)
    {

      // Stays null when nothing matches; TryGetValue also writes null into it on each miss.
      Permission result = null;
      // Each pass tries the current type and, on a miss, steps to its BaseType. The loop stops on
      // a hit or once it reaches object, which is never looked up itself. Passing null, or an
      // interface type whose BaseType is null, reaches TryGetValue with a null key, which throws
      // ArgumentNullException.
      while (viewModelListType != typeof(object) && !_managementPermissions.TryGetValue(viewModelListType, out result))
        viewModelListType = viewModelListType.BaseType;
      // Null here means that neither the type nor any of its ancestors below object is registered.
      return result;
    }
  }
}
