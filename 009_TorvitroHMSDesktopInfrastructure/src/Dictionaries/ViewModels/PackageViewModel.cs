/*
 * Wraps a Package entity for editing and exposes its fields as bindable properties. Each setter
 * writes the model and then raises change notifications for the property and for any lookup that
 * depends on it. Currency and CorrectionTransactionCode are looked up again in the shared
 * dictionaries on every read. PackageItems wraps the model's own item list, so adding or removing
 * through the wrapper changes the entity's list.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class PackageViewModel : PropertySpecificDictionaryViewModel<Package>
    {
        /// <summary>
        /// Falls back to a localized placeholder when Name is null or empty, so a package that has
        /// not been named yet still shows a caption.
        /// </summary>
        public string Title
        {
            get
            {
                if (!string.IsNullOrEmpty(Name))
                    return Name;
                return "New pakage".Loc();
            }
        }

        public long? CurrencyId
        {
            get { return Model.CurrencyId; }
            set
            {
                Model.CurrencyId = value;
                OnPropertyChanged(()=>CurrencyId);
                // Currency is derived from CurrencyId and has no setter, so this second
                // notification is the only signal bindings get that the resolved currency changed.
                OnPropertyChanged(()=>Currency);
            }
        }

        public CurrencyViewModel Currency
        {
            // Looked up on every read rather than cached, so it always matches the current
            // CurrencyId.
            get { return Dictionaries.Currency.Get(CurrencyId); }
        }

        public long? CorrectionTransactionCodeId
        {
            get { return Model.CorrectionTransactionCodeId; }
            set
            {
                Model.CorrectionTransactionCodeId = value;
                OnPropertyChanged(()=>CorrectionTransactionCodeId);
                // Also notifies the derived CorrectionTransactionCode, for the same reason as
                // CurrencyId.
                OnPropertyChanged(()=>CorrectionTransactionCode);
            }
        }

        public TransactionCodeViewModel CorrectionTransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(CorrectionTransactionCodeId); }
        }
        

        public int NumDays
        {
            get { return Model.NumDays; }
            set
            {
                Model.NumDays = value;
                OnPropertyChanged(()=>NumDays);
            }
        }

        public bool IsPeriodic
        {
            get { return Model.IsPeriodic; }
            set
            {
                Model.IsPeriodic = value;
                OnPropertyChanged(() => IsPeriodic);
            }
        }

        /// <summary>
        /// Rebuilt on every read, and tagged as depending on NumDays. For NumDays = 3 it holds keys
        /// -2, 1, 2, 3 and -1. The two negative keys carry fixed text labels and the day keys carry
        /// their own numbers as text. When NumDays is 0 or negative the loop adds nothing and only
        /// the two negative keys remain.
        /// </summary>
        [AffectedByProperties("NumDays")]
        public Dictionary<int, string> DayNumbers {
            get
            {
                var result = new Dictionary<int, string> {
                    { -2, "РЗ" }
                };
                for (var i = 1; i <= NumDays; i++)
                {
                    result.Add(i, i.ToString());
                }

                result.Add(-1, "ПВ");

                return result;
            }
        }

        /// Включенные в пакет позиции счета
        [ChildViewModel]
        public NestedObservableCollection<PackageItem, PackageItemViewModel> PackageItems
        {
            get
            {
                // Built once, and only when a model is present; while Model is null this returns
                // null.
                if (_packageItems == null && Model != null)
                {
                    // The wrapper needs a list to write into, so a missing list is first created
                    // on the model itself. The collection then edits the entity's list directly.
                    if(Model.PackageItems == null)
                        Model.PackageItems = new List<PackageItem>();
                    _packageItems = new NestedObservableCollection<PackageItem, PackageItemViewModel>(
                        Model.PackageItems, a => new PackageItemViewModel(this, a), OnNewPackageItem);
                }
                return _packageItems;
            }
        }

        public IEnumerable<DictionaryEnumItem<PackageItemChargeType, string>> AvailableToSelectPackageItemChargeType
        {
            // Offers every charge type except All, so All can never be chosen for an item.
            get { return Dictionaries.PackageItemChargeType.Where(x => x.Key != PackageItemChargeType.All); }
        }

        #region private
        private NestedObservableCollection<PackageItem, PackageItemViewModel> _packageItems;
        

        /// <summary>
        /// Factory for items added through PackageItems. It links each new item to this package by
        /// reference and by Id, and defaults its charge type to Fixed.
        /// </summary>
        private PackageItem OnNewPackageItem()
        {
            return new PackageItem{ Package = Model, PackageId = Id, ChargeType = PackageItemChargeType.Fixed };
        }

        #endregion

        #region ctor
        public PackageViewModel(Package model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }


        #endregion
    }
}
