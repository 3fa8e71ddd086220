/*
 * Edits one line of a package: its quantity, application type, day number and charge type, plus
 * the service, variant, transaction code and default folio pocket it refers to. Every lookup goes
 * through the owning PackageViewModel's Dictionaries. The entity stores only the variant id. The
 * service item is found by searching for the service that lists that variant, and choosing a
 * service resets the variant to that service's default. Changing the charge type clears the
 * transaction code and pocket when the new type does not need them.
 */
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class PackageItemViewModel : ViewModel<PackageItem>
    {
        private ServiceItemViewModel _serviceItem;

        public PackageItemViewModel(PackageViewModel package, PackageItem model)
        {
            Package = package;
            UpdateModel(model);
        }

        public long Id => Model.Id;

        public PackageViewModel Package { get; }

        public decimal Quantity
        {
            get { return Model.Quantity; }
            set
            {
                Model.Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        public ServiceItemApplicationType ApplicationType
        {
            get { return Model.ApplicationType; }
            set
            {
                Model.ApplicationType = value;
                OnPropertyChanged("ApplicationType");
            }
        }

        public ServiceItemViewModel ServiceItem
        {
            get
            {
                // The service is derived, not stored: with ServiceItemVariantId 42 it is the first
                // service item whose ServiceVariants contain a variant with Id 42. A found service
                // is cached, while a null result is searched for again on the next read.
                if( _serviceItem == null)
                    if( Model.ServiceItemVariantId.HasValue )
                        _serviceItem = Dictionaries.ServiceItem.FirstOrDefault(item => item.ServiceVariants.Any(variant => variant.Id == Model.ServiceItemVariantId.Value ));
                return _serviceItem;
            }
            set
            {
                if( _serviceItem == value )
                    return;
                _serviceItem = value;
                // _serviceItem is assigned first because reading ServiceItemVariant afterwards
                // looks the variant up inside ServiceItem. A null service, or a service with no
                // default variant, leaves ServiceItemVariantId null.
                ServiceItemVariant = _serviceItem?.ServiceVariants.FirstOrDefault( siv => siv.IsDefault );
                OnPropertyChanged("ServiceItem");
            }
        }

        public ServiceItemVariantViewModel ServiceItemVariant
        {
            get
            {
                if( !Model.ServiceItemVariantId.HasValue )
                    return null;
                // Looks only inside the current ServiceItem's variants. If the cached service does
                // not contain the stored id, the result is null even though an id is set.
                return ServiceItem?.ServiceVariants.FirstOrDefault( variant => variant.Id == Model.ServiceItemVariantId );
            }
            set
            {
                if( value == null || Model.ServiceItemVariantId != value.Id )
                {
                    // The navigation reference is cleared before the id is written, so the entity
                    // does not keep a variant object that disagrees with the new id. A null value
                    // always writes and notifies.
                    Model.ServiceItemVariant = null;
                    Model.ServiceItemVariantId = value?.Model.Id;
                    OnPropertyChanged("ServiceItemVariant");
                }
            }
        }

        public int DayNo   
        {
            get { return Model.DayNo; }
            set
            {
                Model.DayNo = value;
                OnPropertyChanged("DayNo");
            }
        }

        public PackageItemChargeType ChargeType
        {
            get { return Model.ChargeType; }
            set
            {
                Model.ChargeType = value;
                // Model.ChargeType is written first because both Required checks read it. For a
                // charge type other than GUEST, PACKAGE_AND_DAY_REVENUE_CENTER or SINGLE_CHARGE,
                // the transaction code and pocket ids are set to null, each with its own
                // notification.
                if( !IsTransactionCodeRequired )
                    TransactionCode = null;
                if( !IsDefaultPocketRequired )
                    DefaultFolioPocket = null;
                OnPropertyChanged("ChargeType");
            }
        }

        [AffectedByProperties(nameof(ChargeType))]
        public bool IsTransactionCodeRequired
        {
            get
            {
                // True for exactly three charge types. IsDefaultPocketRequired uses the same
                // three, so a code and a pocket are always required together or cleared together.
                return Model.ChargeType == PackageItemChargeType.GUEST || Model.ChargeType == PackageItemChargeType.PACKAGE_AND_DAY_REVENUE_CENTER ||
                       Model.ChargeType == PackageItemChargeType.SINGLE_CHARGE;
            }
        }

        [AffectedByProperties(nameof(ChargeType))]
        public bool IsDefaultPocketRequired
        {
            get
            {
                return Model.ChargeType == PackageItemChargeType.GUEST || Model.ChargeType == PackageItemChargeType.PACKAGE_AND_DAY_REVENUE_CENTER ||
                       Model.ChargeType == PackageItemChargeType.SINGLE_CHARGE;
            }
        }

        /// <summary>
        /// Every dictionary lookup in this class depends on Package, which is set once in the
        /// constructor and cannot change.
        /// </summary>
        public DictionaryRegistry Dictionaries => Package.Dictionaries;

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    Model.TransactionCodeId = value?.Model.Id;
                    OnPropertyChanged("TransactionCode");
                }
            }
        }

        public StandardFolioPocketViewModel DefaultFolioPocket
        {
            get { return Dictionaries.StandardFolioPocket.Get(Model.DefaultFolioPocketId); }
            set
            {
                if (value == null || Model.DefaultFolioPocketId != value.Id)
                {
                    Model.DefaultFolioPocketId = value?.Model.Id;
                    OnPropertyChanged("DefaultFolioPocket");
                }
            }
        }
    }
}
