/*
 * Wraps a TransactionCode entity for editing. Each property reads and writes the entity held in
 * Model and raises a change notification, and most setters skip both when the value is unchanged.
 * Id properties and their lookup counterparts share one model field, and the lookup getter
 * resolves the id through the shared Dictionaries. Some setters cascade: changing IsRevenue clears
 * the payment or revenue fields through their own setters, and choosing a credit card payment type
 * fills in a card type. Link collections for taxes, statuses, account types and folio pockets are
 * built lazily over the model's lists, which OnModelUpdated and the getters default to empty
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Model and Dictionaries are not declared here, so they come from the base class. Every
    /// property below writes straight into Model, so the entity stays current while the user edits.
    /// </summary>
    public class TransactionCodeViewModel : PropertySpecificDictionaryViewModel<TransactionCode>
    {
        public string NameEn
        {
            get { return Model.NameEn; }
            set
            {
                Model.NameEn = value;
                // This setter has no equality check, so assigning the same name still raises a
                // notification.
                OnPropertyChanged(() => NameEn);
            }
        }

        public bool IsRevenue
        {
            get { return Model.IsRevenue; }
            set
            {
                // The guard matters more here than in plain setters, because a repeated assignment
                // would otherwise run ResetRevenuePayType again and clear fields a second time.
                if (Model.IsRevenue == value)
                    return;

                // The model is written before ResetRevenuePayType runs, because that method
                // branches on Model.IsRevenue. For example, setting true clears PaymentType and
                // CreditCardTypeId, and setting false clears RevenueTypeId. Each clear raises its
                // own notification before the one for IsRevenue.
                Model.IsRevenue = value;
                ResetRevenuePayType();

                OnPropertyChanged(() => IsRevenue);
            }
        }

        public PaymentType? PaymentType
        {
            get { return Model.PaymentType; }
            set
            {
                if (Model.PaymentType == value)
                    return;

                // Model.PaymentType must hold the new value before SetCreditCardTypeId runs, since
                // that method reads it to decide whether to fill in a card type.
                Model.PaymentType = value;
                SetCreditCardTypeId();

                OnPropertyChanged(() => PaymentType);
            }
        }

        public decimal DefaultSum
        {
            get { return Model.DefaultSum; }
            set
            {
                if (Model.DefaultSum == value)
                    return;

                Model.DefaultSum = value;

                OnPropertyChanged(() => DefaultSum);
            }
        }

        public long? CreditCardTypeId
        {
            get { return Model.CreditCardTypeId; }
            set
            {
                if (Model.CreditCardTypeId == value)
                    return;

                // CreditCardTypeId and CreditCardType share this one model field. Setting either
                // one raises a notification only under its own name.
                Model.CreditCardTypeId = value;

                OnPropertyChanged(() => CreditCardTypeId);
            }
        }

        public string CurrencySymbol
        {
            // This uses the code's own currency if one is set, and otherwise the current
            // property's local currency. If neither exists, the result is null.
            get { return Currency?.CurrencySymbol ?? Context.CurrentProperty.LocalCurrency?.CurrencySymbol; }
        }

        public bool RequireDetalization
        {
            get { return Model.RequireDetalization; }
            set
            {
                if (Model.RequireDetalization == value)
                    return;

                Model.RequireDetalization = value;
                OnPropertyChanged(() => RequireDetalization);
            }
        }

        public CreditCardTypeViewModel CreditCardType
        {
            // The lookup receives the nullable id as it is, so Get decides what an empty id
            // returns.
            get { return Dictionaries.CreditCardType.Get(Model.CreditCardTypeId); }
            set
            {
                // A null value always passes this check. Clearing therefore writes null and raises
                // the notification even when the field is already empty. A non-null value is
                // compared by Id but stored from value.Model.Id.
                if (value == null || Model.CreditCardTypeId != value.Id)
                {
                    Model.CreditCardTypeId = value?.Model.Id;
                    OnPropertyChanged(() => CreditCardType);
                }   
            }
        }

        public long? RevenueTypeId
        {
            get { return Model.RevenueTypeId; }
            set
            {
                if (Model.RevenueTypeId == value)
                    return;

                Model.RevenueTypeId = value;

                OnPropertyChanged(() => RevenueTypeId);
            }
        }

        public RevenueTypeViewModel RevenueType
        {
            // The getter resolves the revenue type from RevenueTypeId, so a change through either
            // property is visible through the other.
            get { return Dictionaries.RevenueType.Get(Model.RevenueTypeId); }
            set
            {
                if (value == null || Model.RevenueTypeId != value.Id)
                {
                    Model.RevenueTypeId = value?.Model.Id;
                    OnPropertyChanged(() => RevenueType);
                }
            }
        }
        public long TransactionTypeId
        {
            get { return Model.TransactionTypeId; }
            set
            {
                if (Model.TransactionTypeId == value)
                    return;

                Model.TransactionTypeId = value;
                OnPropertyChanged(() => TransactionTypeId);
            }
        }
        public TransactionTypeViewModel TransactionType
        {
            get { return Dictionaries.TransactionType.Get(Model.TransactionTypeId); }
            set
            {
                if (value == null || Model.TransactionTypeId != value.Id)
                {
                    // TransactionTypeId is not nullable, so clearing the lookup stores 0 rather
                    // than null.
                    Model.TransactionTypeId = value?.Model.Id ?? 0;
                    OnPropertyChanged(() => TransactionType);
                }
            }
        }
        /// <summary>
        /// This has no setter; the id changes only through the BusinessUnit property below.
        /// </summary>
        public long? BusinessUnitId
        {
            get { return Model.BusinessUnitId; }
        }

        public BusinessUnitViewModel BusinessUnit
        {
            get { return Dictionaries.BusinessUnit.Get(Model.BusinessUnitId); }
            set
            {
                if (value == null || Model.BusinessUnitId != value.Id)
                {
                    // As with the other lookups, null always reaches this assignment and raises
                    // the notification.
                    Model.BusinessUnitId = value?.Model.Id;
                    OnPropertyChanged(() => BusinessUnit);
                }
            }
        }

        public long? DefaultFolioPocketId
        {
            get { return Model.DefaultFolioPocketId; }
            set
            {
                if (Model.DefaultFolioPocketId == value)
                    return;

                Model.DefaultFolioPocketId = value;

                OnPropertyChanged(() => DefaultFolioPocketId);
            }
        }

        public StandardFolioPocketViewModel DefaultFolioPocket
        {
            // This resolves against the StandardFolioPocket dictionary. That dictionary also
            // supplies the options for ApplicableFolioPockets.
            get { return Dictionaries.StandardFolioPocket.Get(Model.DefaultFolioPocketId); }
            set
            {
                if (value == null || Model.DefaultFolioPocketId != value.Id)
                {
                    Model.DefaultFolioPocketId = value?.Model.Id;
                    OnPropertyChanged(() => DefaultFolioPocket);
                }
            }
        }

        public string GeneralAccountCode
        {
            get { return Model.GeneralAccountCode; }
            set
            {
                if (Model.GeneralAccountCode == value)
                    return;

                Model.GeneralAccountCode = value;
                OnPropertyChanged(() => GeneralAccountCode);
            }
        }

        public bool CanBeTransfered
        {
            get { return Model.CanBeTransfered; }
            set
            {
                if (Model.CanBeTransfered == value)
                    return;

                Model.CanBeTransfered = value;
                OnPropertyChanged(() => CanBeTransfered);
            }
        }

        public bool ApplyDiscount
        {
            get { return Model.ApplyDiscount; }
            set
            {
                if (Model.ApplyDiscount == value)
                    return;

                Model.ApplyDiscount = value;
                OnPropertyChanged(() => ApplyDiscount);
            }
        }

        public bool IsCommission
        {
            get { return Model.IsCommission; }
            set
            {
                if (Model.IsCommission == value)
                    return;

                Model.IsCommission = value;
                OnPropertyChanged(() => IsCommission);
            }
        }

        public bool IsCorrectionAllowed
        {
            get { return Model.IsCorrectionAllowed; }
            set
            {
                if (Model.IsCorrectionAllowed == value)
                    return;

                Model.IsCorrectionAllowed = value;
                OnPropertyChanged(() => IsCorrectionAllowed);
            }
        }

        public long? CorrectionTransactionCodeId
        {
            get { return Model.CorrectionTransactionCodeId; }
            set
            {
                if (Model.CorrectionTransactionCodeId == value)
                    return;

                Model.CorrectionTransactionCodeId = value;

                OnPropertyChanged(() => CorrectionTransactionCodeId);
            }
        }

        public TransactionCodeViewModel CorrectionTransactionCode
        {
            // The correction code is looked up in the same TransactionCode dictionary that this
            // type is listed in.
            get { return Dictionaries.TransactionCode.Get(Model.CorrectionTransactionCodeId); }
            set
            {
                if (value == null || Model.CorrectionTransactionCodeId != value.Id)
                {
                    Model.CorrectionTransactionCodeId = value?.Model.Id;
                    OnPropertyChanged(() => CorrectionTransactionCode);
                }
            }
        }

        public bool IsZeroPostAllowed
        {
            get { return Model.IsZeroPostAllowed; }
            set
            {
                if (Model.IsZeroPostAllowed == value)
                    return;

                Model.IsZeroPostAllowed = value;
                OnPropertyChanged(() => IsZeroPostAllowed);
            }
        }

        public EquiringOperation EquiringOperation
        {
            get { return Model.EquiringOperation; }
            set
            {
                if (Model.EquiringOperation == value)
                    return;

                Model.EquiringOperation = value;
                OnPropertyChanged(() => EquiringOperation);
            }
        }

        /// <summary>
        /// The attribute ties this value to EquiringOperation, which is the only field its getter
        /// reads.
        /// </summary>
        [AffectedByProperties(nameof(EquiringOperation))]
        public bool IsEquiringOperation
        {
            // True for every operation other than None.
            get { return Model.EquiringOperation != EquiringOperation.None; }
        }

        public string PreauthReferenceName
        {
            get
            {
                // Only PostByAuthorize and SumAuthorize have a caption. Every other operation,
                // None included, yields null.
                switch (Model.EquiringOperation)
                {
                    case EquiringOperation.PostByAuthorize:
                        return "Оплатить из предавторизации:";
                    case EquiringOperation.SumAuthorize:
                        return "Доавторизовать предыдущую предавторизацию";
                    default:
                        return null;
                }
            }
        }

        public string CustomProcessingInterface
        {
            get { return Model.CustomProcessingInterface; }
            set
            {
                if (Model.CustomProcessingInterface == value)
                    return;

                Model.CustomProcessingInterface = value;
                OnPropertyChanged(() => CustomProcessingInterface);
            }
        }

        public bool NeedFiscalProcessing
        {
            get { return Model.NeedFiscalProcessing; }
            set
            {
                if (Model.NeedFiscalProcessing == value)
                    return;

                Model.NeedFiscalProcessing = value;
                OnPropertyChanged(() => NeedFiscalProcessing);
            }
        }

        public bool ExternalFiscalization
        {
            get { return Model.ExternalFiscalization; }
            set
            {
                if (Model.ExternalFiscalization == value)
                    return;

                Model.ExternalFiscalization = value;
                OnPropertyChanged(() => ExternalFiscalization);
            }
        }

        public bool NeedPostFiscalProcessing
        {
            // This is read-only and is computed by the entity from its own fiscal settings. It
            // raises no notification of its own when those settings change.
            get { return Model.RequiresPostFiscalization(); }
        }

        public PaymentKind? PaymentKind
        {
            get { return Model.PaymentKind; }
            set
            {
                // There is no equality guard here, so every assignment raises a notification.
                Model.PaymentKind = value;
                OnPropertyChanged(() => PaymentKind);
            }
        }

        public GoodKind? GoodKind
        {
            get { return Model.GoodKind; }
            set
            {
                // Like PaymentKind, this setter notifies on every assignment, even when the value
                // is the same.
                Model.GoodKind = value;
                OnPropertyChanged(() => GoodKind);
            }
        }

        private NestedObservableCollection<TransactionCodeTax, TransactionCodeTaxViewModel> _transactionCodeTaxes;
        [ChildViewModel]
        public NestedObservableCollection<TransactionCodeTax, TransactionCodeTaxViewModel> TransactionCodeTaxes
        {
            get
            {
                // The collection is created on first read and then cached. The arguments are: the
                // model list, a wrapper for existing taxes, a factory for blank taxes, and a
                // filter. The filter keeps a tax only when its TaxSchemaId belongs to a tax schema
                // that is active and has no DeletedDate. The filter rebuilds that id list from
                // Dictionaries.TaxSchema on each call.
                return _transactionCodeTaxes ?? (_transactionCodeTaxes = 
                    new FilterableNestedObservableCollection<TransactionCodeTax, TransactionCodeTaxViewModel>(
                    Model.TransactionCodeTaxes, model => new TransactionCodeTaxViewModel(Dictionaries, model)
                    , () => new TransactionCodeTax(), a => Dictionaries.TaxSchema.Where(x => x.IsActive && x.DeletedDate == null).Select(x => x.Id).Contains(a.TaxSchemaId)));
            }
        }

        private ManyToManyNestedCollection<TransactionCodeReservationStatus, TransactionCodeReservationStatusViewModel, ReservationStatus> _applicableReservationStatuses;
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<TransactionCodeReservationStatus, TransactionCodeReservationStatusViewModel, ReservationStatus> ApplicableReservationStatuses
        {
            get
            {
                // The collection is built once. Later reads return the cached instance, so the
                // tracker registration below also happens only once.
                if (_applicableReservationStatuses == null)
                {
                    // The model list is defaulted here as well as in OnModelUpdated, so the
                    // collection never wraps a null list.
                    if (Model.ApplicableReservationStatuses == null)
                        Model.ApplicableReservationStatuses = new List<TransactionCodeReservationStatus>();

                    // The arguments, in order, are: all reservation statuses as options; a factory
                    // that builds a link view model for one status, tying the link to this code's
                    // Id and Model; a selector that maps a link back to its status id; the model's
                    // existing links; a wrapper for those links; and a factory for blank links. Id
                    // is read when the factory runs, not when the collection is built.
                    _applicableReservationStatuses = new ManyToManyNestedCollection
                        <TransactionCodeReservationStatus, TransactionCodeReservationStatusViewModel, ReservationStatus>(
                            Dictionaries.ReservationStatus,
                            rs => new TransactionCodeReservationStatusViewModel(Dictionaries,
                                new TransactionCodeReservationStatus
                                {
                                    TransactionCodeId = Id,
                                    TransactionCode = Model,
                                    ReservationStatus = (EntityEnum<ReservationStatus>)rs
                                }),
                            tcrsVm => EntityEnum<ReservationStatus>.Parse(tcrsVm.ReservationStatus).Id,
                            Model.ApplicableReservationStatuses,
                            tcrs => new TransactionCodeReservationStatusViewModel(Dictionaries, tcrs),
                            () => new TransactionCodeReservationStatus());
                    // The ChildViewModel attribute turns automatic tracking off, so the collection
                    // is added to the changes and errors tracker here by hand.
                    ChangesAndErrorsTracker.AddObjects(_applicableReservationStatuses);
                }
                return _applicableReservationStatuses;
            }
        }

        private ManyToManyNestedCollection<TransactionCodeGroupBookingStatus, TransactionCodeGroupBookingStatusViewModel, GroupBookingStatus> _applicableGroupBoookingStatuses;
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<TransactionCodeGroupBookingStatus, TransactionCodeGroupBookingStatusViewModel, GroupBookingStatus> ApplicableGroupBoookingStatuses
        {
            get
            {
                if (_applicableGroupBoookingStatuses == null)
                {
                    // The group booking status list is defaulted only here, because OnModelUpdated
                    // does not touch it.
                    if (Model.ApplicableGroupBookingStatuses == null)
                        Model.ApplicableGroupBookingStatuses = new List<TransactionCodeGroupBookingStatus>();

                    // This follows the same argument pattern as ApplicableReservationStatuses,
                    // with group booking statuses as the options and the link key parsed back from
                    // GroupBookingStatus.
                    _applicableGroupBoookingStatuses = new ManyToManyNestedCollection
                        <TransactionCodeGroupBookingStatus, TransactionCodeGroupBookingStatusViewModel, GroupBookingStatus>(
                            Dictionaries.GroupBookingStatus,
                            gs => new TransactionCodeGroupBookingStatusViewModel(Dictionaries,
                                new TransactionCodeGroupBookingStatus
                                {
                                    TransactionCodeId = Id,
                                    TransactionCode = Model,
                                    GroupBookingStatus = (EntityEnum<GroupBookingStatus>)gs
                                }),
                            tcrsVm => EntityEnum<GroupBookingStatus>.Parse(tcrsVm.GroupBookingStatus).Id,
                            Model.ApplicableGroupBookingStatuses,
                            tcrs => new TransactionCodeGroupBookingStatusViewModel(Dictionaries, tcrs),
                            () => new TransactionCodeGroupBookingStatus());
                    // Tracking is turned off in the attribute and registered manually, once, on
                    // first creation.
                    ChangesAndErrorsTracker.AddObjects(_applicableGroupBoookingStatuses);
                }
                return _applicableGroupBoookingStatuses;
            }
        }

        private ManyToManyNestedCollection<TransactionCodeAccountType, TransactionCodeAccountTypeViewModel, AccountType> _applicableAccountTypes;
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<TransactionCodeAccountType, TransactionCodeAccountTypeViewModel, AccountType> ApplicableAccountTypes
        {
            get
            {
                if (_applicableAccountTypes == null)
                {
                    if (Model.ApplicableAccountTypes == null)
                        Model.ApplicableAccountTypes = new List<TransactionCodeAccountType>();

                    // The options come from AccountTypesNoSysReservationGuest rather than the full
                    // account type list. Each new link stores the chosen account type on a link
                    // tied to this code.
                    _applicableAccountTypes = new ManyToManyNestedCollection
                        <TransactionCodeAccountType, TransactionCodeAccountTypeViewModel, AccountType>(
                            Dictionaries.AccountTypesNoSysReservationGuest,
                            at => new TransactionCodeAccountTypeViewModel(Dictionaries,
                                new TransactionCodeAccountType
                                {
                                    TransactionCodeId = Id,
                                    TransactionCode = Model,
                                    AccountType = (EntityEnum<AccountType>)at
                                }),
                            tcatVm => EntityEnum<AccountType>.Parse(tcatVm.AccountType).Id,
                            Model.ApplicableAccountTypes,
                            tcat => new TransactionCodeAccountTypeViewModel(Dictionaries, tcat),
                            () => new TransactionCodeAccountType());
                    // The collection is registered with the tracker by hand, once, because the
                    // attribute turns automatic tracking off.
                    ChangesAndErrorsTracker.AddObjects(_applicableAccountTypes);
                }
                return _applicableAccountTypes;
            }
        }

        private ManyToManyNestedCollection<TransactionCodeStandardFolioPocket, TransactionCodeStandardFolioPocketViewModel, StandardFolioPocket> _applicableFolioPockets;
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<TransactionCodeStandardFolioPocket, TransactionCodeStandardFolioPocketViewModel, StandardFolioPocket> ApplicableFolioPockets
        {
            get
            {
                if (_applicableFolioPockets == null)
                {
                    if (Model.ApplicableStandardFolioPockets == null)
                        Model.ApplicableStandardFolioPockets = new List<TransactionCodeStandardFolioPocket>();

                    // The options are the models of the active folio pockets. Links store the
                    // pocket's id directly, so the key selector reads StandardFolioPocketId
                    // without any parsing. The Select is lazy, so the active list is read when the
                    // collection enumerates it.
                    _applicableFolioPockets = new ManyToManyNestedCollection
                        <TransactionCodeStandardFolioPocket, TransactionCodeStandardFolioPocketViewModel, StandardFolioPocket>(
                            Dictionaries.StandardFolioPocket.GetAllActive().Select(p => p.Model),
                            at => new TransactionCodeStandardFolioPocketViewModel(Dictionaries,
                                new TransactionCodeStandardFolioPocket
                                {
                                    TransactionCodeId = Id,
                                    TransactionCode = Model,
                                    StandardFolioPocketId = at.Id
                                }),
                            tcatVm => tcatVm.StandardFolioPocketId,
                            Model.ApplicableStandardFolioPockets,
                            tcat => new TransactionCodeStandardFolioPocketViewModel(Dictionaries, tcat),
                            () => new TransactionCodeStandardFolioPocket());
                    // As with the other link collections, tracking is registered manually on first
                    // access only.
                    ChangesAndErrorsTracker.AddObjects(_applicableFolioPockets);
                }
                return _applicableFolioPockets;
            }
        }

        /// <summary>
        /// This is public, so it can be called apart from the IsRevenue setter. It clears fields
        /// through their property setters, so each cleared value raises its own notification and
        /// passes through its equality guard.
        /// </summary>
        public void ResetRevenuePayType()
        {
            if (Model.IsRevenue)
            {
                // PaymentType is cleared first. Its setter then calls SetCreditCardTypeId, which
                // does nothing for null. The card type id is cleared right after.
                PaymentType = null;
                CreditCardTypeId = null;
            }
            else
            {
                // A non-revenue code keeps its payment fields and loses only the revenue type.
                RevenueTypeId = null;
            }
        }

        /// <summary>
        /// This only fills in a value: choosing any payment type other than CreditCard leaves
        /// CreditCardTypeId as it was.
        /// </summary>
        private void SetCreditCardTypeId()
        {
            if (Model.PaymentType == Entities.Dictionaries.PaymentType.CreditCard)
            {
                // The first entry in the CreditCardType dictionary is taken as the default. If the
                // dictionary is empty, the id stays unchanged.
                var creditCardTypeVm = Dictionaries.CreditCardType.FirstOrDefault();
                if (creditCardTypeVm != null)
                    CreditCardTypeId = creditCardTypeVm.Id;
            }
        }

        public bool IsEquired
        {
            // This uses the same test as IsEquiringOperation but carries no AffectedByProperties
            // link.
            get { return Model.EquiringOperation != EquiringOperation.None; }
        }

        /// <summary>
        /// Null lists for taxes, reservation statuses, account types and folio pockets are replaced
        /// by empty lists before the base class handles the update. This lets the collection
        /// getters pass the lists on as they are.
        /// </summary>
        protected override void OnModelUpdated()
        {
            if (Model.TransactionCodeTaxes == null)
                Model.TransactionCodeTaxes = new List<TransactionCodeTax>();

            if (Model.ApplicableReservationStatuses == null)
                Model.ApplicableReservationStatuses = new List<TransactionCodeReservationStatus>();

            if (Model.ApplicableAccountTypes == null)
                Model.ApplicableAccountTypes = new List<TransactionCodeAccountType>();

            if (Model.ApplicableStandardFolioPockets == null)
                Model.ApplicableStandardFolioPockets = new List<TransactionCodeStandardFolioPocket>();

            // The base call comes last, so base logic always sees the defaulted lists.
            base.OnModelUpdated();
        }

        public string FiscalizationName
        {
            get { return Model.FiscalizationName; }
            set
            {
                if (Model.FiscalizationName == value)
                    return;

                Model.FiscalizationName = value;
                OnPropertyChanged(() => FiscalizationName);
            }
        }

        /// <summary>
        /// The getter resolves CurrencyId through the Currency dictionary, and CurrencySymbol reads
        /// this property first.
        /// </summary>
        public CurrencyViewModel Currency
        {
            get { return Dictionaries.Currency.Get(Model.CurrencyId); }
            set
            {
                if (value == null || Model.CurrencyId != value.Id)
                {
                    // Null always passes the check, so clearing stores null and raises the
                    // notification even when no currency was set.
                    Model.CurrencyId = (value)?.Model.Id;
                    OnPropertyChanged(() => Currency);
                }
            }
        }

        public ExternalDeviceInterfaceViewModel ExternalDeviceInterface
        {
            get
            {
                // The dictionary is consulted only when an id is present. With no id, null is
                // returned directly.
                if (Model.ExternalDeviceInterfaceId.HasValue)
                    return Dictionaries.ExternalDeviceInterface.Get(Model.ExternalDeviceInterfaceId);

                return null;
            }
            set
            {
                if (value == null || Model.ExternalDeviceInterfaceId != value.Id)
                {
                    Model.ExternalDeviceInterfaceId = (value)?.Model.Id;
                    OnPropertyChanged(() => ExternalDeviceInterface);
                }
            }
        }

        public TransactionCodeViewModel(TransactionCode model, ViewModelContext context) : base(model, context)
        {
            // UpdateModel is called here with the same model that was already passed to the base
            // constructor.
            UpdateModel(model);
        }
    }
}
