/*
 * Declares each permission of the hotel system as a public static readonly field and exposes them
 * together through AllPermissions. Each Permission is built from an id, a key equal to its field
 * name, a display name, and a group string that matches the region the field sits in.
 * AllPermissions finds the fields by reflection the first time it is read and then caches the
 * list, so adding a field of type Permission is enough for it to be listed. The regions appear in
 * alphabetical order of their names, not in id order, and each region uses its own block of ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities.Security
{
    /// <summary>
    /// The permissions of the hotel system. Ids are grouped by module (bookings 10000, group bookings
    /// 20000, folio 30000, property 40000, administration 50000, clients 80000, reporting 90000 ...);
    /// the first id of a module is its access permission. Stored grants refer to these ids, so an id
    /// must never change.
    /// </summary>
    public static class TorvitroPermission
    {
        #region Administration

        /// <summary>
        /// Administration takes ids 50000 to 50076. Its block appears before the Booking block even
        /// though its ids are higher, because the regions follow name order.
        /// </summary>
        public static readonly Permission Administration_Module_Access = new Permission(50000, "Administration_Module_Access", "Module - Access", "Administration");
        /// <summary>
        /// After 50000 the Administration keys follow alphabetical order, 50001 through 50076, with
        /// no gaps. A new entry should take 50077 rather than shift the existing ids to keep that
        /// order.
        /// </summary>
        public static readonly Permission Administration_AvailabilityDiagnosics = new Permission(50001, "Administration_AvailabilityDiagnosics", "Availability Diagnosics", "Administration");
        /// <summary>
        /// The Dictionaries entries run from 50002 to 50068. They share the key prefix
        /// Administration_Dictionaries_ and the display prefix "Dictionaries - ", which is the
        /// key's underscore rendered as " - ".
        /// </summary>
        public static readonly Permission Administration_Dictionaries_AccessArea = new Permission(50002, "Administration_Dictionaries_AccessArea", "Dictionaries - Access Area", "Administration");
        public static readonly Permission Administration_Dictionaries_BookingSource = new Permission(50003, "Administration_Dictionaries_BookingSource", "Dictionaries - Booking Source", "Administration");
        public static readonly Permission Administration_Dictionaries_BusinessUnit = new Permission(50004, "Administration_Dictionaries_BusinessUnit", "Dictionaries - Business Unit", "Administration");
        public static readonly Permission Administration_Dictionaries_CancellationReason = new Permission(50005, "Administration_Dictionaries_CancellationReason", "Dictionaries - Cancellation Reason", "Administration");
        public static readonly Permission Administration_Dictionaries_CleaningRefusalType = new Permission(50006, "Administration_Dictionaries_CleaningRefusalType", "Dictionaries - Cleaning Refusal Type", "Administration");
        public static readonly Permission Administration_Dictionaries_CleaningType = new Permission(50007, "Administration_Dictionaries_CleaningType", "Dictionaries - Cleaning Type", "Administration");
        public static readonly Permission Administration_Dictionaries_ConsumableMaterial = new Permission(50008, "Administration_Dictionaries_ConsumableMaterial", "Dictionaries - Consumable Material", "Administration");
        /// <summary>
        /// Country (50009) and CountryType (50010) are separate grants. Nothing in this class makes
        /// one imply the other.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Country = new Permission(50009, "Administration_Dictionaries_Country", "Dictionaries - Country", "Administration");
        public static readonly Permission Administration_Dictionaries_CountryType = new Permission(50010, "Administration_Dictionaries_CountryType", "Dictionaries - Country Type", "Administration");
        public static readonly Permission Administration_Dictionaries_CreditCardTerminal = new Permission(50011, "Administration_Dictionaries_CreditCardTerminal", "Dictionaries - Credit Card Terminal", "Administration");
        public static readonly Permission Administration_Dictionaries_CreditCardType = new Permission(50012, "Administration_Dictionaries_CreditCardType", "Dictionaries - Credit Card Type", "Administration");
        public static readonly Permission Administration_Dictionaries_CreditLimit = new Permission(50013, "Administration_Dictionaries_CreditLimit", "Dictionaries - Credit Limit", "Administration");
        /// <summary>
        /// This dictionary entry (50014) is distinct from CurrencyExchangeRate_Edit (98000), which
        /// belongs to the group "Currency exchange rates".
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Currency = new Permission(50014, "Administration_Dictionaries_Currency", "Dictionaries - Currency", "Administration");
        public static readonly Permission Administration_Dictionaries_CustomField = new Permission(50015, "Administration_Dictionaries_CustomField", "Dictionaries - Custom Field", "Administration");
        public static readonly Permission Administration_Dictionaries_DayType = new Permission(50016, "Administration_Dictionaries_DayType", "Dictionaries - Day Type", "Administration");
        public static readonly Permission Administration_Dictionaries_Department = new Permission(50017, "Administration_Dictionaries_Department", "Dictionaries - Department", "Administration");
        /// <summary>
        /// The Discount dictionary (50018) is a separate id from Folio_AllowAddDiscount (30000) in
        /// the Folio group.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Discount = new Permission(50018, "Administration_Dictionaries_Discount", "Dictionaries - Discount", "Administration");
        public static readonly Permission Administration_Dictionaries_DocumentType = new Permission(50019, "Administration_Dictionaries_DocumentType", "Dictionaries - Document Type", "Administration");
        public static readonly Permission Administration_Dictionaries_EntityType = new Permission(50020, "Administration_Dictionaries_EntityType", "Dictionaries - Entity Type", "Administration");
        public static readonly Permission Administration_Dictionaries_EntryGoal = new Permission(50021, "Administration_Dictionaries_EntryGoal", "Dictionaries - Entry Goal", "Administration");
        public static readonly Permission Administration_Dictionaries_EventType = new Permission(50022, "Administration_Dictionaries_EventType", "Dictionaries - Event Type", "Administration");
        public static readonly Permission Administration_Dictionaries_Exposure = new Permission(50023, "Administration_Dictionaries_Exposure", "Dictionaries - Exposure", "Administration");
        /// <summary>
        /// ExternalDevice (50024) and ExternalDeviceInterface (50025) are adjacent only because
        /// their keys sort next to each other.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_ExternalDevice = new Permission(50024, "Administration_Dictionaries_ExternalDevice", "Dictionaries - External Device", "Administration");
        public static readonly Permission Administration_Dictionaries_ExternalDeviceInterface = new Permission(50025, "Administration_Dictionaries_ExternalDeviceInterface", "Dictionaries - External Device Interface", "Administration");
        public static readonly Permission Administration_Dictionaries_FiscalPrinter = new Permission(50026, "Administration_Dictionaries_FiscalPrinter", "Dictionaries - Fiscal Printer", "Administration");
        public static readonly Permission Administration_Dictionaries_GeoCode = new Permission(50027, "Administration_Dictionaries_GeoCode", "Dictionaries - Geo Code", "Administration");
        public static readonly Permission Administration_Dictionaries_GuaranteeKind = new Permission(50028, "Administration_Dictionaries_GuaranteeKind", "Dictionaries - Guarantee Kind", "Administration");
        public static readonly Permission Administration_Dictionaries_GuestClass = new Permission(50029, "Administration_Dictionaries_GuestClass", "Dictionaries - Guest Class", "Administration");
        public static readonly Permission Administration_Dictionaries_InvoiceType = new Permission(50030, "Administration_Dictionaries_InvoiceType", "Dictionaries - Invoice Type", "Administration");
        public static readonly Permission Administration_Dictionaries_Language = new Permission(50031, "Administration_Dictionaries_Language", "Dictionaries - Language", "Administration");
        public static readonly Permission Administration_Dictionaries_LoadSegment = new Permission(50032, "Administration_Dictionaries_LoadSegment", "Dictionaries - Load Segment", "Administration");
        public static readonly Permission Administration_Dictionaries_Location = new Permission(50033, "Administration_Dictionaries_Location", "Dictionaries - Location", "Administration");
        /// <summary>
        /// The display name is the key suffix split at capital letters: ManualRateChangeReason
        /// becomes "Manual Rate Change Reason".
        /// </summary>
        public static readonly Permission Administration_Dictionaries_ManualRateChangeReason = new Permission(50034, "Administration_Dictionaries_ManualRateChangeReason", "Dictionaries - Manual Rate Change Reason", "Administration");
        public static readonly Permission Administration_Dictionaries_MarketSegment = new Permission(50035, "Administration_Dictionaries_MarketSegment", "Dictionaries - Market Segment", "Administration");
        public static readonly Permission Administration_Dictionaries_OpenCode = new Permission(50036, "Administration_Dictionaries_OpenCode", "Dictionaries - Open Code", "Administration");
        public static readonly Permission Administration_Dictionaries_Package = new Permission(50037, "Administration_Dictionaries_Package", "Dictionaries - Package", "Administration");
        public static readonly Permission Administration_Dictionaries_PointOfSale = new Permission(50038, "Administration_Dictionaries_PointOfSale", "Dictionaries - Point Of Sale", "Administration");
        public static readonly Permission Administration_Dictionaries_PrintableForm = new Permission(50039, "Administration_Dictionaries_PrintableForm", "Dictionaries - Printable Form", "Administration");
        /// <summary>
        /// The Property dictionary (50040) is a different grant from Property_Module_Access
        /// (40000). They are told apart by id and group, not by the word Property.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Property = new Permission(50040, "Administration_Dictionaries_Property", "Dictionaries - Property", "Administration");
        public static readonly Permission Administration_Dictionaries_PropertyCalendar = new Permission(50041, "Administration_Dictionaries_PropertyCalendar", "Dictionaries - Property Calendar", "Administration");
        public static readonly Permission Administration_Dictionaries_Rate = new Permission(50042, "Administration_Dictionaries_Rate", "Dictionaries - Rate", "Administration");
        public static readonly Permission Administration_Dictionaries_RepairType = new Permission(50043, "Administration_Dictionaries_RepairType", "Dictionaries - Repair Type", "Administration");
        /// <summary>
        /// The Report dictionary (50044) lies in the Administration group and is separate from the
        /// two Reporting permissions at 90000 and 90001.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Report = new Permission(50044, "Administration_Dictionaries_Report", "Dictionaries - Report", "Administration");
        public static readonly Permission Administration_Dictionaries_RevenueType = new Permission(50045, "Administration_Dictionaries_RevenueType", "Dictionaries - Revenue Type", "Administration");
        public static readonly Permission Administration_Dictionaries_Room = new Permission(50046, "Administration_Dictionaries_Room", "Dictionaries - Room", "Administration");
        public static readonly Permission Administration_Dictionaries_RoomType = new Permission(50047, "Administration_Dictionaries_RoomType", "Dictionaries - Room Type", "Administration");
        public static readonly Permission Administration_Dictionaries_RoomTypeCategory = new Permission(50048, "Administration_Dictionaries_RoomTypeCategory", "Dictionaries - Room Type Category", "Administration");
        public static readonly Permission Administration_Dictionaries_RoomTypeClass = new Permission(50049, "Administration_Dictionaries_RoomTypeClass", "Dictionaries - Room Type Class", "Administration");
        public static readonly Permission Administration_Dictionaries_SeasonCode = new Permission(50050, "Administration_Dictionaries_SeasonCode", "Dictionaries - Season Code", "Administration");
        public static readonly Permission Administration_Dictionaries_ServiceGroup = new Permission(50051, "Administration_Dictionaries_ServiceGroup", "Dictionaries - Service Group", "Administration");
        /// <summary>
        /// ServiceItem (50052) and ServiceItemPrice (50053) are separate ids, so holding one does
        /// not grant the other through this class.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_ServiceItem = new Permission(50052, "Administration_Dictionaries_ServiceItem", "Dictionaries - Service Item", "Administration");
        public static readonly Permission Administration_Dictionaries_ServiceItemPrice = new Permission(50053, "Administration_Dictionaries_ServiceItemPrice", "Dictionaries - Service Item Price", "Administration");
        public static readonly Permission Administration_Dictionaries_StandardFolioPocket = new Permission(50054, "Administration_Dictionaries_StandardFolioPocket", "Dictionaries - Standard Folio Pocket", "Administration");
        public static readonly Permission Administration_Dictionaries_Store = new Permission(50055, "Administration_Dictionaries_Store", "Dictionaries - Store", "Administration");
        /// <summary>
        /// Tag (50056) and TagGroup (50057) are independent grants, like TransactionType and
        /// TransactionTypeGroup further down.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_Tag = new Permission(50056, "Administration_Dictionaries_Tag", "Dictionaries - Tag", "Administration");
        public static readonly Permission Administration_Dictionaries_TagGroup = new Permission(50057, "Administration_Dictionaries_TagGroup", "Dictionaries - Tag Group", "Administration");
        public static readonly Permission Administration_Dictionaries_TaskType = new Permission(50058, "Administration_Dictionaries_TaskType", "Dictionaries - Task Type", "Administration");
        public static readonly Permission Administration_Dictionaries_TaxDefinition = new Permission(50059, "Administration_Dictionaries_TaxDefinition", "Dictionaries - Tax Definition", "Administration");
        public static readonly Permission Administration_Dictionaries_TaxSchema = new Permission(50060, "Administration_Dictionaries_TaxSchema", "Dictionaries - Tax Schema", "Administration");
        public static readonly Permission Administration_Dictionaries_TrackCode = new Permission(50061, "Administration_Dictionaries_TrackCode", "Dictionaries - Track Code", "Administration");
        /// <summary>
        /// TransactionCode, TransactionType and TransactionTypeGroup take three consecutive ids,
        /// 50062 to 50064, in key order.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_TransactionCode = new Permission(50062, "Administration_Dictionaries_TransactionCode", "Dictionaries - Transaction Code", "Administration");
        public static readonly Permission Administration_Dictionaries_TransactionType = new Permission(50063, "Administration_Dictionaries_TransactionType", "Dictionaries - Transaction Type", "Administration");
        public static readonly Permission Administration_Dictionaries_TransactionTypeGroup = new Permission(50064, "Administration_Dictionaries_TransactionTypeGroup", "Dictionaries - Transaction Type Group", "Administration");
        public static readonly Permission Administration_Dictionaries_VisaType = new Permission(50065, "Administration_Dictionaries_VisaType", "Dictionaries - Visa Type", "Administration");
        public static readonly Permission Administration_Dictionaries_VisitPurpose = new Permission(50066, "Administration_Dictionaries_VisitPurpose", "Dictionaries - Visit Purpose", "Administration");
        /// <summary>
        /// The WaitList dictionary (50067) sits in Administration. Its name appears nowhere else in
        /// this class.
        /// </summary>
        public static readonly Permission Administration_Dictionaries_WaitList = new Permission(50067, "Administration_Dictionaries_WaitList", "Dictionaries - Wait List", "Administration");
        public static readonly Permission Administration_Dictionaries_Workstation = new Permission(50068, "Administration_Dictionaries_Workstation", "Dictionaries - Workstation", "Administration");
        /// <summary>
        /// From 50069 on, the keys drop the Dictionaries prefix but stay in alphabetical order
        /// within the block.
        /// </summary>
        public static readonly Permission Administration_DocumentRecognition = new Permission(50069, "Administration_DocumentRecognition", "Document Recognition", "Administration");
        public static readonly Permission Administration_ExperimentalFeatures = new Permission(50070, "Administration_ExperimentalFeatures", "Experimental Features", "Administration");
        public static readonly Permission Administration_FieldObligatoriness = new Permission(50071, "Administration_FieldObligatoriness", "Field Obligatoriness", "Administration");
        public static readonly Permission Administration_InvoiceBlank = new Permission(50072, "Administration_InvoiceBlank", "Invoice Blank", "Administration");
        /// <summary>
        /// An underscore in the key becomes " - " in the display name, so
        /// Administration_InvoiceBlank_ChangeStatus is shown as "Invoice Blank - Change Status",
        /// with the region prefix left out.
        /// </summary>
        public static readonly Permission Administration_InvoiceBlank_ChangeStatus = new Permission(50073, "Administration_InvoiceBlank_ChangeStatus", "Invoice Blank - Change Status", "Administration");
        public static readonly Permission Administration_LogScreen = new Permission(50074, "Administration_LogScreen", "Log Screen", "Administration");
        public static readonly Permission Administration_ModulesManagement = new Permission(50075, "Administration_ModulesManagement", "Modules Management", "Administration");
        /// <summary>
        /// 50076 is the last Administration id, and 50077 is the next free one in this block.
        /// </summary>
        public static readonly Permission Administration_ServiceMonitoring = new Permission(50076, "Administration_ServiceMonitoring", "Service Monitoring", "Administration");

        #endregion

        #region Booking

        /// <summary>
        /// Booking takes ids 10000 to 10040. The display name "Module - Access" is shared by seven
        /// groups, so the id or the group string is what tells these entries apart.
        /// </summary>
        public static readonly Permission Booking_Module_Access = new Permission(10000, "Booking_Module_Access", "Module - Access", "Booking");
        /// <summary>
        /// From 10001 to 10040 the Booking keys follow alphabetical order, as in the Administration
        /// block.
        /// </summary>
        public static readonly Permission Booking_AssigningRoom = new Permission(10001, "Booking_AssigningRoom", "Assigning Room", "Booking");
        /// <summary>
        /// Booking has four AutoTransferInstruction entries (Annulate, CreateNew, Delete, Modify),
        /// 10002 to 10005. Group bookings has only three and lacks CreateNew.
        /// </summary>
        public static readonly Permission Booking_AutoTransferInstruction_Annulate = new Permission(10002, "Booking_AutoTransferInstruction_Annulate", "Auto Transfer Instruction - Annulate", "Booking");
        public static readonly Permission Booking_AutoTransferInstruction_CreateNew = new Permission(10003, "Booking_AutoTransferInstruction_CreateNew", "Auto Transfer Instruction - Create New", "Booking");
        public static readonly Permission Booking_AutoTransferInstruction_Delete = new Permission(10004, "Booking_AutoTransferInstruction_Delete", "Auto Transfer Instruction - Delete", "Booking");
        public static readonly Permission Booking_AutoTransferInstruction_Modify = new Permission(10005, "Booking_AutoTransferInstruction_Modify", "Auto Transfer Instruction - Modify", "Booking");
        /// <summary>
        /// BulkChange (10006) and BulkPostCharge (10007) are separate grants.
        /// </summary>
        public static readonly Permission Booking_BulkChange = new Permission(10006, "Booking_BulkChange", "Bulk Change", "Booking");
        public static readonly Permission Booking_BulkPostCharge = new Permission(10007, "Booking_BulkPostCharge", "Bulk Post Charge", "Booking");
        /// <summary>
        /// ChangeStayPrice is its own id, 10008. Nothing here ties it to
        /// ReservationTimeline.StayPriceCanBeChanged, which checks only the period's own flags.
        /// </summary>
        public static readonly Permission Booking_ChangeStayPrice = new Permission(10008, "Booking_ChangeStayPrice", "Change Stay Price", "Booking");
        /// <summary>
        /// Booking_CompanyProfile_View (10009) is distinct from the Clients company-profile entries
        /// at 80001 to 80004.
        /// </summary>
        public static readonly Permission Booking_CompanyProfile_View = new Permission(10009, "Booking_CompanyProfile_View", "Company Profile - View", "Booking");
        /// <summary>
        /// The four CreateKeyCard entries, 10010 to 10013, have nested names, but each is an
        /// independent id, and this class builds no hierarchy between them.
        /// </summary>
        public static readonly Permission Booking_CreateKeyCard = new Permission(10010, "Booking_CreateKeyCard", "Create Key Card", "Booking");
        public static readonly Permission Booking_CreateKeyCardForReservations = new Permission(10011, "Booking_CreateKeyCardForReservations", "Create Key Card For Reservations", "Booking");
        public static readonly Permission Booking_CreateKeyCardForReservationsWithoutPayedGuarantee = new Permission(10012, "Booking_CreateKeyCardForReservationsWithoutPayedGuarantee", "Create Key Card For Reservations Without Payed Guarantee", "Booking");
        public static readonly Permission Booking_CreateKeyCardForReservationsWithoutPayedGuaranteeBusinessRule = new Permission(10013, "Booking_CreateKeyCardForReservationsWithoutPayedGuaranteeBusinessRule", "Create Key Card For Reservations Without Payed Guarantee Business Rule", "Booking");
        /// <summary>
        /// CreateNew (10014) and CreateNewShared (10015) are separate grants.
        /// </summary>
        public static readonly Permission Booking_CreateNew = new Permission(10014, "Booking_CreateNew", "Create New", "Booking");
        public static readonly Permission Booking_CreateNewShared = new Permission(10015, "Booking_CreateNewShared", "Create New Shared", "Booking");
        /// <summary>
        /// Six features come as Edit/View pairs: credential document, guarantee, guest address,
        /// guest birth date, guest phone number and services. Edit sorts first, so its id is one
        /// below View, for example 10016 and 10017.
        /// </summary>
        public static readonly Permission Booking_CredentialDocument_Edit = new Permission(10016, "Booking_CredentialDocument_Edit", "Credential Document - Edit", "Booking");
        public static readonly Permission Booking_CredentialDocument_View = new Permission(10017, "Booking_CredentialDocument_View", "Credential Document - View", "Booking");
        /// <summary>
        /// Booking_Edit (10018), Booking_Modify (10034) and Booking_ModifyStayInfo (10035) are
        /// three unrelated ids in this class.
        /// </summary>
        public static readonly Permission Booking_Edit = new Permission(10018, "Booking_Edit", "Edit", "Booking");
        /// <summary>
        /// Booking_Folio_* takes 10019 to 10024. Its display names start with "Folio - ", like the
        /// Group bookings and Profiles folio entries, so only the id and the group separate them.
        /// </summary>
        public static readonly Permission Booking_Folio_Change = new Permission(10019, "Booking_Folio_Change", "Folio - Change", "Booking");
        public static readonly Permission Booking_Folio_ChangeTransactionPocket = new Permission(10020, "Booking_Folio_ChangeTransactionPocket", "Folio - Change Transaction Pocket", "Booking");
        public static readonly Permission Booking_Folio_CorrectTransaction = new Permission(10021, "Booking_Folio_CorrectTransaction", "Folio - Correct Transaction", "Booking");
        public static readonly Permission Booking_Folio_DeleteTransaction = new Permission(10022, "Booking_Folio_DeleteTransaction", "Folio - Delete Transaction", "Booking");
        /// <summary>
        /// The display name keeps the key's words in order: Folio_PostFutureTransactions becomes
        /// "Folio - Post Future Transactions".
        /// </summary>
        public static readonly Permission Booking_Folio_PostFutureTransactions = new Permission(10023, "Booking_Folio_PostFutureTransactions", "Folio - Post Future Transactions", "Booking");
        public static readonly Permission Booking_Folio_TransferTransaction = new Permission(10024, "Booking_Folio_TransferTransaction", "Folio - Transfer Transaction", "Booking");
        public static readonly Permission Booking_Guarantee_Edit = new Permission(10025, "Booking_Guarantee_Edit", "Guarantee - Edit", "Booking");
        public static readonly Permission Booking_Guarantee_View = new Permission(10026, "Booking_Guarantee_View", "Guarantee - View", "Booking");
        public static readonly Permission Booking_GuestAddress_Edit = new Permission(10027, "Booking_GuestAddress_Edit", "Guest Address - Edit", "Booking");
        public static readonly Permission Booking_GuestAddress_View = new Permission(10028, "Booking_GuestAddress_View", "Guest Address - View", "Booking");
        public static readonly Permission Booking_GuestBirthDate_Edit = new Permission(10029, "Booking_GuestBirthDate_Edit", "Guest Birth Date - Edit", "Booking");
        public static readonly Permission Booking_GuestBirthDate_View = new Permission(10030, "Booking_GuestBirthDate_View", "Guest Birth Date - View", "Booking");
        public static readonly Permission Booking_GuestPhoneNumber_Edit = new Permission(10031, "Booking_GuestPhoneNumber_Edit", "Guest Phone Number - Edit", "Booking");
        public static readonly Permission Booking_GuestPhoneNumber_View = new Permission(10032, "Booking_GuestPhoneNumber_View", "Guest Phone Number - View", "Booking");
        /// <summary>
        /// IgnoreAvailability (10033) and Overbook (10036) are separate grants, and neither implies
        /// the other here.
        /// </summary>
        public static readonly Permission Booking_IgnoreAvailability = new Permission(10033, "Booking_IgnoreAvailability", "Ignore Availability", "Booking");
        public static readonly Permission Booking_Modify = new Permission(10034, "Booking_Modify", "Modify", "Booking");
        public static readonly Permission Booking_ModifyStayInfo = new Permission(10035, "Booking_ModifyStayInfo", "Modify Stay Info", "Booking");
        public static readonly Permission Booking_Overbook = new Permission(10036, "Booking_Overbook", "Overbook", "Booking");
        /// <summary>
        /// Booking_Read (10037) is a plain id like the rest. No ordering or inclusion between Read,
        /// Edit and Modify is expressed in this class.
        /// </summary>
        public static readonly Permission Booking_Read = new Permission(10037, "Booking_Read", "Read", "Booking");
        public static readonly Permission Booking_Services_Edit = new Permission(10038, "Booking_Services_Edit", "Services - Edit", "Booking");
        public static readonly Permission Booking_Services_View = new Permission(10039, "Booking_Services_View", "Services - View", "Booking");
        /// <summary>
        /// 10040 is the last Booking id, and 10041 is the next free one.
        /// </summary>
        public static readonly Permission Booking_UnpaidListView_Access = new Permission(10040, "Booking_UnpaidListView_Access", "Unpaid List View - Access", "Booking");

        #endregion

        #region Cashbox

        /// <summary>
        /// Cashbox uses 70000 to 70002. Its first entry is named Access rather than Module_Access,
        /// and its display name is "Access".
        /// </summary>
        public static readonly Permission Cashbox_Access = new Permission(70000, "Cashbox_Access", "Access", "Cashbox");
        /// <summary>
        /// XReport and ZReport keep their display names unsplit, "XReport" and "ZReport", unlike
        /// the word splitting used for other keys.
        /// </summary>
        public static readonly Permission Cashbox_XReport = new Permission(70001, "Cashbox_XReport", "XReport", "Cashbox");
        public static readonly Permission Cashbox_ZReport = new Permission(70002, "Cashbox_ZReport", "ZReport", "Cashbox");

        #endregion

        #region Cleaning

        /// <summary>
        /// Cleaning has a single entry at 46000, just above the Repairs block (45000 to 45007), so
        /// Repairs must stay below 46000 to avoid a clash.
        /// </summary>
        public static readonly Permission Cleaning_CanBeAssigned = new Permission(46000, "Cleaning_CanBeAssigned", "Can Be Assigned", "Cleaning");

        #endregion

        #region Clients

        /// <summary>
        /// Clients uses 80000 to 80009. All ten keys carry the Clients_Module_ prefix, so every
        /// display name in this group begins with "Module - ".
        /// </summary>
        public static readonly Permission Clients_Module_Access = new Permission(80000, "Clients_Module_Access", "Module - Access", "Clients");
        /// <summary>
        /// CompanyProfileAccess, CompanyProfileChange and CompanyProfileEdit take 80001 to 80003
        /// and are independent of one another.
        /// </summary>
        public static readonly Permission Clients_Module_CompanyProfileAccess = new Permission(80001, "Clients_Module_CompanyProfileAccess", "Module - Company Profile Access", "Clients");
        public static readonly Permission Clients_Module_CompanyProfileChange = new Permission(80002, "Clients_Module_CompanyProfileChange", "Module - Company Profile Change", "Clients");
        public static readonly Permission Clients_Module_CompanyProfileEdit = new Permission(80003, "Clients_Module_CompanyProfileEdit", "Module - Company Profile Edit", "Clients");
        /// <summary>
        /// Each underscore in this key becomes " - ", giving "Module - Company Profile - External
        /// Channel - Edit".
        /// </summary>
        public static readonly Permission Clients_Module_CompanyProfile_ExternalChannel_Edit = new Permission(80004, "Clients_Module_CompanyProfile_ExternalChannel_Edit", "Module - Company Profile - External Channel - Edit", "Clients");
        public static readonly Permission Clients_Module_GuestProfileCreate = new Permission(80005, "Clients_Module_GuestProfileCreate", "Module - Guest Profile Create", "Clients");
        /// <summary>
        /// GuestProfileCreate (80005) and GuestProfilesAccess (80006) differ in spelling as well as
        /// meaning, so lookups by key must match exactly.
        /// </summary>
        public static readonly Permission Clients_Module_GuestProfilesAccess = new Permission(80006, "Clients_Module_GuestProfilesAccess", "Module - Guest Profiles Access", "Clients");
        public static readonly Permission Clients_Module_ImportBankExchangeData = new Permission(80007, "Clients_Module_ImportBankExchangeData", "Module - Import Bank Exchange Data", "Clients");
        public static readonly Permission Clients_Module_Invoice = new Permission(80008, "Clients_Module_Invoice", "Module - Invoice", "Clients");
        public static readonly Permission Clients_Module_ProfileManager = new Permission(80009, "Clients_Module_ProfileManager", "Module - Profile Manager", "Clients");

        #endregion

        #region Currency exchange rates

        /// <summary>
        /// The key prefix CurrencyExchangeRate_ differs from the group string "Currency exchange
        /// rates". Code that groups permissions must read the fourth constructor argument, not the
        /// key.
        /// </summary>
        public static readonly Permission CurrencyExchangeRate_Edit = new Permission(98000, "CurrencyExchangeRate_Edit", "Edit", "Currency exchange rates");

        #endregion

        #region Events

        /// <summary>
        /// Events uses 25000 to 25003, inside the ten-thousand span that starts at Group bookings'
        /// 20000. Group bookings, which currently ends at 20008, must stay below 25000.
        /// </summary>
        public static readonly Permission Events_Access = new Permission(25000, "Events_Access", "Access", "Events");
        public static readonly Permission Events_Edit = new Permission(25001, "Events_Edit", "Edit", "Events");
        /// <summary>
        /// EditLodgingReservation (25002) is a separate grant from Events_Edit (25001).
        /// </summary>
        public static readonly Permission Events_EditLodgingReservation = new Permission(25002, "Events_EditLodgingReservation", "Edit Lodging Reservation", "Events");
        public static readonly Permission Events_LodgingTimeline = new Permission(25003, "Events_LodgingTimeline", "Lodging Timeline", "Events");

        #endregion

        #region Folio

        /// <summary>
        /// Folio uses 30000 to 30018 and has no Module_Access entry. Its first id, 30000, is
        /// AllowAddDiscount.
        /// </summary>
        public static readonly Permission Folio_AllowAddDiscount = new Permission(30000, "Folio_AllowAddDiscount", "Allow Add Discount", "Folio");
        public static readonly Permission Folio_AllowChangeForClosed = new Permission(30001, "Folio_AllowChangeForClosed", "Allow Change For Closed", "Folio");
        public static readonly Permission Folio_AllowIgnoreCreditLimits = new Permission(30002, "Folio_AllowIgnoreCreditLimits", "Allow Ignore Credit Limits", "Folio");
        public static readonly Permission Folio_AllowPostingForeignGroups = new Permission(30003, "Folio_AllowPostingForeignGroups", "Allow Posting Foreign Groups", "Folio");
        /// <summary>
        /// BackgroundFiscalization (30004) and FiscalizeTransaction (30007) are separate ids.
        /// </summary>
        public static readonly Permission Folio_BackgroundFiscalization = new Permission(30004, "Folio_BackgroundFiscalization", "Background Fiscalization", "Folio");
        public static readonly Permission Folio_DeleteNewTransaction = new Permission(30005, "Folio_DeleteNewTransaction", "Delete New Transaction", "Folio");
        public static readonly Permission Folio_EditPayedInvoice = new Permission(30006, "Folio_EditPayedInvoice", "Edit Payed Invoice", "Folio");
        public static readonly Permission Folio_FiscalizeTransaction = new Permission(30007, "Folio_FiscalizeTransaction", "Fiscalize Transaction", "Folio");
        public static readonly Permission Folio_PayMaster = new Permission(30008, "Folio_PayMaster", "Pay Master", "Folio");
        /// <summary>
        /// The eight Payment_* entries take 30009 to 30016, one per payment kind, and each is
        /// granted on its own.
        /// </summary>
        public static readonly Permission Folio_Payment_BalanceTransfer = new Permission(30009, "Folio_Payment_BalanceTransfer", "Payment - Balance Transfer", "Folio");
        public static readonly Permission Folio_Payment_Bank = new Permission(30010, "Folio_Payment_Bank", "Payment - Bank", "Folio");
        public static readonly Permission Folio_Payment_Bonus = new Permission(30011, "Folio_Payment_Bonus", "Payment - Bonus", "Folio");
        public static readonly Permission Folio_Payment_Cash = new Permission(30012, "Folio_Payment_Cash", "Payment - Cash", "Folio");
        public static readonly Permission Folio_Payment_CreditCard = new Permission(30013, "Folio_Payment_CreditCard", "Payment - Credit Card", "Folio");
        public static readonly Permission Folio_Payment_DirectBill = new Permission(30014, "Folio_Payment_DirectBill", "Payment - Direct Bill", "Folio");
        public static readonly Permission Folio_Payment_External = new Permission(30015, "Folio_Payment_External", "Payment - External", "Folio");
        public static readonly Permission Folio_Payment_Foreign = new Permission(30016, "Folio_Payment_Foreign", "Payment - Foreign", "Folio");
        public static readonly Permission Folio_PostWithoutDetalization = new Permission(30017, "Folio_PostWithoutDetalization", "Post Without Detalization", "Folio");
        /// <summary>
        /// 30018 is the last Folio id. Profiles starts at 35000, so Folio must stay below that.
        /// </summary>
        public static readonly Permission Folio_RevertScheduledTransactions = new Permission(30018, "Folio_RevertScheduledTransactions", "Revert Scheduled Transactions", "Folio");

        #endregion

        #region Group bookings

        /// <summary>
        /// Group bookings uses 20000 to 20008. The key prefix GroupBooking_ is not the group string
        /// "Group bookings".
        /// </summary>
        public static readonly Permission GroupBooking_Module_Access = new Permission(20000, "GroupBooking_Module_Access", "Module - Access", "Group bookings");
        /// <summary>
        /// Only Annulate, Delete and Modify exist here, at 20001 to 20003. There is no CreateNew
        /// counterpart to Booking's 10003.
        /// </summary>
        public static readonly Permission GroupBooking_AutoTransferInstruction_Annulate = new Permission(20001, "GroupBooking_AutoTransferInstruction_Annulate", "Auto Transfer Instruction - Annulate", "Group bookings");
        public static readonly Permission GroupBooking_AutoTransferInstruction_Delete = new Permission(20002, "GroupBooking_AutoTransferInstruction_Delete", "Auto Transfer Instruction - Delete", "Group bookings");
        public static readonly Permission GroupBooking_AutoTransferInstruction_Modify = new Permission(20003, "GroupBooking_AutoTransferInstruction_Modify", "Auto Transfer Instruction - Modify", "Group bookings");
        public static readonly Permission GroupBooking_Folio_Change = new Permission(20004, "GroupBooking_Folio_Change", "Folio - Change", "Group bookings");
        /// <summary>
        /// The key ends in CorrectTransactions, plural, while the Booking and Profiles keys end in
        /// CorrectTransaction. The strings differ, so a key lookup must use the exact spelling.
        /// </summary>
        public static readonly Permission GroupBooking_Folio_CorrectTransactions = new Permission(20005, "GroupBooking_Folio_CorrectTransactions", "Folio - Correct Transactions", "Group bookings");
        public static readonly Permission GroupBooking_Folio_DeleteTransactions = new Permission(20006, "GroupBooking_Folio_DeleteTransactions", "Folio - Delete Transactions", "Group bookings");
        /// <summary>
        /// FreeBlocks (20007) is the only Group bookings entry outside the AutoTransferInstruction,
        /// Folio and Modify names.
        /// </summary>
        public static readonly Permission GroupBooking_FreeBlocks = new Permission(20007, "GroupBooking_FreeBlocks", "Free Blocks", "Group bookings");
        public static readonly Permission GroupBooking_Modify = new Permission(20008, "GroupBooking_Modify", "Modify", "Group bookings");

        #endregion

        #region Log

        /// <summary>
        /// The Log region uses the key prefix HiLeveLog_ with the group "Log", and takes 96000 to
        /// 96002.
        /// </summary>
        public static readonly Permission HiLeveLog_Create = new Permission(96000, "HiLeveLog_Create", "Create", "Log");
        public static readonly Permission HiLeveLog_Modify = new Permission(96001, "HiLeveLog_Modify", "Modify", "Log");
        public static readonly Permission HiLeveLog_View = new Permission(96002, "HiLeveLog_View", "View", "Log");

        #endregion

        #region Integration

        /// <summary>
        /// Integration uses 60000 and 60001. Neither entry is a module access permission.
        /// </summary>
        public static readonly Permission Integration_ReserveMaster = new Permission(60000, "Integration_ReserveMaster", "Reserve Master", "Integration");
        public static readonly Permission Integration_Tarificator = new Permission(60001, "Integration_Tarificator", "Tarificator", "Integration");

        #endregion

        #region Profiles

        /// <summary>
        /// Profiles uses 35000 and 35001. Its key prefix Profile_ is singular while the group is
        /// "Profiles".
        /// </summary>
        public static readonly Permission Profile_Folio_Change = new Permission(35000, "Profile_Folio_Change", "Folio - Change", "Profiles");
        public static readonly Permission Profile_Folio_CorrectTransaction = new Permission(35001, "Profile_Folio_CorrectTransaction", "Folio - Correct Transaction", "Profiles");

        #endregion

        #region Property

        /// <summary>
        /// Property uses 40000 to 40007, and its first id is the module access entry.
        /// </summary>
        public static readonly Permission Property_Module_Access = new Permission(40000, "Property_Module_Access", "Module - Access", "Property");
        public static readonly Permission Property_CleaningAssignmentsCreate = new Permission(40001, "Property_CleaningAssignmentsCreate", "Cleaning Assignments Create", "Property");
        public static readonly Permission Property_CleaningCompletionListView = new Permission(40002, "Property_CleaningCompletionListView", "Cleaning Completion List View", "Property");
        public static readonly Permission Property_CleaningForecastView = new Permission(40003, "Property_CleaningForecastView", "Cleaning Forecast View", "Property");
        public static readonly Permission Property_DashboardView = new Permission(40004, "Property_DashboardView", "Dashboard View", "Property");
        public static readonly Permission Property_ManagerCalendarView = new Permission(40005, "Property_ManagerCalendarView", "Manager Calendar View", "Property");
        /// <summary>
        /// NightAudit_Perform is shown as "Night Audit - Perform", following the same underscore
        /// and capital-letter rule.
        /// </summary>
        public static readonly Permission Property_NightAudit_Perform = new Permission(40006, "Property_NightAudit_Perform", "Night Audit - Perform", "Property");
        /// <summary>
        /// 40007 is the last Property id. Repairs begins at 45000, so Property must stay below
        /// 45000.
        /// </summary>
        public static readonly Permission Property_RoomTimeLineListView = new Permission(40007, "Property_RoomTimeLineListView", "Room Time Line List View", "Property");

        #endregion

        #region Quotas

        /// <summary>
        /// Quotas uses 65000 and 65001. Its first entry is Delete, and the group has no access
        /// permission.
        /// </summary>
        public static readonly Permission Quota_Delete = new Permission(65000, "Quota_Delete", "Delete", "Quotas");
        public static readonly Permission Quota_EditContract = new Permission(65001, "Quota_EditContract", "Edit Contract", "Quotas");

        #endregion

        #region Repairs

        /// <summary>
        /// Repairs uses 45000 to 45007, and its key prefix Repair_ is singular.
        /// </summary>
        public static readonly Permission Repair_CanBeAssigned = new Permission(45000, "Repair_CanBeAssigned", "Can Be Assigned", "Repairs");
        public static readonly Permission Repair_Close = new Permission(45001, "Repair_Close", "Close", "Repairs");
        /// <summary>
        /// CloseAll (45002) is a separate id from Close (45001), just as ReopenAll is from Reopen.
        /// This class does not make the All variants imply the single ones.
        /// </summary>
        public static readonly Permission Repair_CloseAll = new Permission(45002, "Repair_CloseAll", "Close All", "Repairs");
        public static readonly Permission Repair_DeleteAll = new Permission(45003, "Repair_DeleteAll", "Delete All", "Repairs");
        public static readonly Permission Repair_ManageAll = new Permission(45004, "Repair_ManageAll", "Manage All", "Repairs");
        public static readonly Permission Repair_Reopen = new Permission(45005, "Repair_Reopen", "Reopen", "Repairs");
        public static readonly Permission Repair_ReopenAll = new Permission(45006, "Repair_ReopenAll", "Reopen All", "Repairs");
        public static readonly Permission Repair_ViewAll = new Permission(45007, "Repair_ViewAll", "View All", "Repairs");

        #endregion

        #region Reporting

        /// <summary>
        /// Reporting uses 90000 and 90001, so a new reporting entry would take 90002.
        /// </summary>
        public static readonly Permission Reporting_Module_Access = new Permission(90000, "Reporting_Module_Access", "Module - Access", "Reporting");
        public static readonly Permission Reporting_Module_ReportCanView = new Permission(90001, "Reporting_Module_ReportCanView", "Module - Report Can View", "Reporting");

        #endregion

        #region Revenue management

        /// <summary>
        /// Revenue management's 99000 is the highest id in the class and the only entry of its
        /// group.
        /// </summary>
        public static readonly Permission RevenueManagement_DynamicPrices_Access = new Permission(99000, "RevenueManagement_DynamicPrices_Access", "Dynamic Prices - Access", "Revenue management");

        #endregion

        #region Service control

        /// <summary>
        /// Service control uses 97000 to 97002, and ReleaseWithoutKey and RevertRelease are
        /// independent of Release.
        /// </summary>
        public static readonly Permission ServiceControl_Release = new Permission(97000, "ServiceControl_Release", "Release", "Service control");
        public static readonly Permission ServiceControl_ReleaseWithoutKey = new Permission(97001, "ServiceControl_ReleaseWithoutKey", "Release Without Key", "Service control");
        public static readonly Permission ServiceControl_RevertRelease = new Permission(97002, "ServiceControl_RevertRelease", "Revert Release", "Service control");

        #endregion

        #region Tasks

        /// <summary>
        /// Tasks has one entry at 95000, with the Log block starting right after at 96000.
        /// </summary>
        public static readonly Permission Tasks_Module_Access = new Permission(95000, "Tasks_Module_Access", "Module - Access", "Tasks");

        #endregion

        /// <summary>
        /// The cache is private, so the Public binding flag leaves it out of the reflection scan,
        /// and its type is List&lt;Permission&gt;, not Permission. It is null until AllPermissions
        /// is first read.
        /// </summary>
        private static List<Permission> _allPermissions;

        /// <summary>Every permission declared above.</summary>
        public static IEnumerable<Permission> AllPermissions
        {
            // The first read builds the list, and every later read returns that same list.
            get
            {
                // GetFields returns the public static fields, the Where keeps those declared
                // exactly as Permission (197 here), and GetValue(null) reads each static value.
                // Reading _allPermissions forces the static initializers to run first, so no value
                // is read before it is built. The order GetFields returns is not guaranteed, so
                // callers that need an order should sort, for example by id.
                return _allPermissions ?? (_allPermissions = typeof(TorvitroPermission)
                    .GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.FieldType == typeof(Permission))
                    .Select(f => (Permission)f.GetValue(null))
                    .ToList());
            }
        }
    }
}
