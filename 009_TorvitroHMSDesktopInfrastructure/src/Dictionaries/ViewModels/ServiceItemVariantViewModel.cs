/*
 * A desktop view model for one variant of a service item. It wraps a ServiceItemVariant entity and
 * holds a reference to the parent ServiceItemViewModel that created it. Most properties read and
 * write the entity directly and raise a change notification. Price is a cached money view built
 * from an optional PriceItemCost override or from the stored price. The registry supplies currency
 * lookup. The parent supplies the application type that DisplayName uses, so a variant's display
 * text depends on both the variant and its parent.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ServiceItemVariantViewModel : DictionariesAwareViewModel<ServiceItemVariant>, IHasDisplayName
    {
        /// <summary>
        /// A string constant equal to the name the IsDefault setter raises, so listeners can
        /// compare notification names against it.
        /// </summary>
        public static readonly string PropertyNameIsDefault = "IsDefault";

        private MoneyViewModel _price;

        /// <summary>
        /// The parent is fixed at construction. ApplicationTypeStr and DisplayName read through it.
        /// </summary>
        private readonly ServiceItemViewModel _serviceItem;

        /// <summary>
        /// An optional price that overrides the entity's Price when the money view is built. It is
        /// null until a caller sets it.
        /// </summary>
        private decimal? _priceItemCost;

        public ServiceItemVariantViewModel(ServiceItemViewModel parentServiceItem, ServiceItemVariant model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            // The parent is stored before UpdateModel, so any reads triggered while the model is
            // loaded already have a parent to use.
            _serviceItem = parentServiceItem;
            UpdateModel(model);
        }

        public string NameEn
        {
            get { return Model.NameEn; }
            set
            {
                Model.NameEn = value;
                OnPropertyChanged(() => NameEn);
            }
        }

        public ServiceItemViewModel ServiceItem
        {
            get { return _serviceItem; }
        }

        public long Id
        {
            get { return Model.Id; }
        }

        public long ServiceItemId
        {
            get { return Model.ServiceItemId; }
        }

        public String Name
        {
            get { return Model.Name; }
            set
            {
                Model.Name = value;
                OnPropertyChanged(() => Name);
            }
        }

        public bool IsDefault
        {
            get { return Model.IsDefault; }
            set
            {
                Model.IsDefault = value;
                OnPropertyChanged(() => IsDefault);
            }
        }

        public bool IsPackageOnly
        {
            get { return Model.IsPackageOnly; }
            set
            {
                Model.IsPackageOnly = value;
                OnPropertyChanged(() => IsPackageOnly);
            }
        }

        public DateTime? DeletedDate
        {
            get { return Model.DeletedDate; }
            set
            {
                Model.DeletedDate = value;
                OnPropertyChanged(() => DeletedDate);
            }
        }

        public bool AllowCustomPrice
        {
            get { return Model.AllowCustomPrice; }
            set
            {
                if (Model.AllowCustomPrice == value)
                    return;
                Model.AllowCustomPrice = value;
                OnPropertyChanged(() => AllowCustomPrice);
            }
        }

        public MoneyViewModel Price
        {
            get
            {
                // The money view is built on first read and then reused. For example, with
                // PriceItemCost 150 and Model.Price 100 it shows 150, and with PriceItemCost null
                // it shows 100, always in the variant's CurrencyId.
                return _price ?? (_price = new MoneyViewModel(Dictionaries, PriceItemCost ?? Model.Price, Model.CurrencyId));
            }
        }

        public decimal ItemCost
        {
            get { return Model.Price; }
            set
            {
                Model.Price = value;
                OnPropertyChanged(() => ItemCost);
            }
        }

        public decimal? PriceItemCost
        {
            get { return _priceItemCost; }
            set
            {
                if (_priceItemCost == value)
                    return;
                _priceItemCost = value;
                OnPropertyChanged(() => PriceItemCost);
                // Clearing the cache makes the next Price read rebuild the view with the new
                // amount, and the following notification tells bindings to read it.
                _price = null;
                OnPropertyChanged(() => Price);
            }
        }

        public TimeSpan? ServiceTime
        {
            get { return Model.ServiceTime; }
            set
            {
                Model.ServiceTime = value;
                OnPropertyChanged(() => ServiceTime);
            }
        }

        public ServiceItemVariantPostingSchema PostingSchema
        {
            get { return Model.PostingSchema; }
            set
            {
                if (Model.PostingSchema == value)
                    return;
                Model.PostingSchema = value;
                OnPropertyChanged(() => PostingSchema);
            }
        }

        public string PostingSchemaStr
        {
            get
            {
                // Gives the description text of the posting schema enum field rather than its raw
                // name.
                return Model.PostingSchema.GetEnumFieldDescription();
            }
        }

        public string ApplicationTypeStr
        {
            get
            {
                // Takes the application type from the parent item's entity, because the variant
                // entity does not carry it.
                return ServiceItem.Model.ApplicationType.GetEnumFieldDescription();
            }
        }

        public CurrencyViewModel Currency
        {
            get { return Dictionaries.Currency.Get(Model.CurrencyId); }
            set
            {
                // A null value always goes through and stores 0 as the currency id. A non-null
                // currency with the same Id is ignored, so no notification is raised.
                if (value == null || Model.CurrencyId != value.Id)
                {
                    Model.CurrencyId = value == null ? 0 : value.Model.Id;

                    OnPropertyChanged(() => Currency);
                }
            }
        }

        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                if (Model.Comment == value)
                    return;
                Model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        public string ComplexPrice
        {
            get { return Model.ComplexPrice; }
            set
            {
                if (Model.ComplexPrice == value)
                    return;
                Model.ComplexPrice = value;
                OnPropertyChanged(() => ComplexPrice);
            }
        }

        public string Color
        {
            // Null when the entity's ServiceItem navigation is not loaded, because of the
            // null-conditional access.
            get { return Model.ServiceItem?.Color; }
        }

        public string DisplayName
        {
            // Combines the parent name, the variant name and the two descriptions; for example,
            // "Breakfast: Standard (schema text, application text)".
            get { return ServiceItem.Name + ": " + Name + " (" + PostingSchemaStr + ", " + ApplicationTypeStr + ")"; }
        }

        public bool DontPost
        {
            get { return Model.DontPost; }
        }
    }
}
