/*
 * A desktop view model for a service item dictionary entry and its list of variants. Its scalar
 * properties write through to the ServiceItem entity. Its lookup properties turn stored ids into
 * registry view models and back. ServiceVariants lazily wraps the entity's variant list in an
 * observable collection of ServiceItemVariantViewModel, passing this item to each one as its
 * parent. A make-default command, whose availability tracks the collection's selection, moves the
 * IsDefault flag. DefaultVariant and GetTransactionCodeId resolve effective values by falling back
 * when nothing is set explicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ServiceItemViewModel : PropertySpecificDictionaryViewModel<ServiceItem>
    {
        private NestedObservableCollection<ServiceItemVariant, ServiceItemVariantViewModel> _serviceVariants;

        private DelegateCommand _cmdMakeDefault;

        public string NameEn
        {
            get { return Model.NameEn; }
            set
            {
                Model.NameEn = value;
                OnPropertyChanged(() => NameEn);
            }
        }

        public int? TotalQuantity
        {
            get { return Model.TotalQuantity; }
            set
            {
                Model.TotalQuantity = value;
                OnPropertyChanged(() => TotalQuantity);
            }
        }

        public ServiceGroupViewModel ServiceGroup
        {
            get { return Dictionaries.ServiceGroup.Get(Model.ServiceGroupId); }
            set
            {
                // ServiceGroupId is not nullable, so a null group is stored as 0. The nullable
                // lookups below store null instead.
                if (value == null || Model.ServiceGroupId != value.Id)
                {
                    Model.ServiceGroupId = value == null ? 0 : value.Model.Id;

                    OnPropertyChanged(() => ServiceGroup);
                }
            }
        }

        public DepartmentViewModel Department
        {
            get { return Dictionaries.Department.Get(Model.DepartmentId); }
            set
            {
                if (value == null || Model.DepartmentId != value.Id)
                {
                    Model.DepartmentId = value == null ? (long?)null : value.Model.Id;

                    OnPropertyChanged(() => Department);
                }
            }
        }

        public string MarkingCategory
        {
            get { return Model.MarkingCategory; }
            set
            {
                Model.MarkingCategory = value;
                OnPropertyChanged(() => MarkingCategory);
            }
        }

        public StandardFolioPocketViewModel DefaultFolioPocket
        {
            get { return Dictionaries.StandardFolioPocket.Get(Model.DefaultFolioPocketId); }
            set
            {
                if (value == null || Model.DefaultFolioPocketId != value.Id)
                {
                    Model.DefaultFolioPocketId = value == null ? (long?)null : value.Model.Id;

                    OnPropertyChanged(() => DefaultFolioPocket);
                }
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    Model.TransactionCodeId = value == null ? (long?)null : value.Model.Id;

                    OnPropertyChanged(() => TransactionCode);
                }
            }
        }

        public ServiceItemApplicationType ApplicationType
        {
            get { return Model.ApplicationType; }
            set
            {
                if (Model.ApplicationType == value)
                    return;
                Model.ApplicationType = value;
                OnPropertyChanged(() => ApplicationType);
            }
        }

        public TimeSpan? TimeStart
        {
            get { return Model.TimeStart; }
            set
            {
                Model.TimeStart = value;
                OnPropertyChanged(() => TimeStart);
            }
        }

        public TimeSpan? TimeEnd
        {
            get { return Model.TimeEnd; }
            set
            {
                Model.TimeEnd = value;
                OnPropertyChanged(() => TimeEnd);
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ServiceItemVariant, ServiceItemVariantViewModel> ServiceVariants
        {
            get
            {
                if (_serviceVariants == null)
                {
                    // Creates the backing list when the entity has none, so the wrapper and later
                    // additions share one list owned by the entity.
                    if (Model.ServiceVariants == null)
                        Model.ServiceVariants = new List<ServiceItemVariant>();
                    // Each existing entity gets a variant view model with this item as parent. New
                    // variants get the current property's local currency and are flagged default
                    // only when the collection is empty, so the first variant added becomes the
                    // default.
                    _serviceVariants =
                        new NestedObservableCollection<ServiceItemVariant, ServiceItemVariantViewModel>(Model.ServiceVariants,
                            a => new ServiceItemVariantViewModel(this, a, Dictionaries),
                            () =>
                                new ServiceItemVariant { CurrencyId = Context.CurrentProperty.LocalCurrencyId, IsDefault = ServiceVariants.Count == 0 });
                    // Selecting or clearing a variant re-evaluates whether the make-default
                    // command is enabled.
                    _serviceVariants.SelectedItemChanged += (obj, args) => { CmdMakeDefault.RaiseCanExecuteChanged(); };
                }
                return _serviceVariants;
            }
        }

        public DelegateCommand CmdMakeDefault
        {
            get
            {
                return _cmdMakeDefault ??
                       (_cmdMakeDefault = new DelegateCommand(CmdMakeDefaultExecute, CmdMakeDefaultCanExecute));
            }
        }

        bool CmdMakeDefaultCanExecute()
        {
            // The command is available only while a variant is selected in the collection.
            return ServiceVariants.SelectedItem != null;
        }

        void CmdMakeDefaultExecute()
        {
            // Finds the first variant already flagged default, which may be null when none is
            // flagged.
            ServiceItemVariantViewModel currentDefault = ServiceVariants.FirstOrDefault(a => a.IsDefault);
            // Selecting the variant that is already default changes nothing, so the method stops
            // here.
            if (ServiceVariants.SelectedItem.Equals(currentDefault))
                return;
            // The previous default is cleared before the selected variant is set, so the flag
            // moves rather than being copied.
            if (currentDefault != null)
                currentDefault.IsDefault = false;
            ServiceVariants.SelectedItem.IsDefault = true;
        }

        public long? GetTransactionCodeId()
        {
            // An explicit transaction code on the item takes precedence over the group's default.
            // For example, item code 7 gives 7, and no item code with a group default of 3 gives
            // 3.
            if (Model.TransactionCodeId.HasValue)
                return Model.TransactionCodeId;

            return ServiceGroup.DefaultTransactionCodeId;
        }


        public ServiceItemVariantViewModel DefaultVariant
        {
            // The lookup order is the first variant flagged default, then the first variant that
            // is not package-only, then the first variant of any kind. An empty collection yields
            // null.
            get
            {
                var serviceItemVariant = ServiceVariants.FirstOrDefault(a => a.IsDefault);
                if (serviceItemVariant == null)
                {
                    serviceItemVariant = ServiceVariants.FirstOrDefault(s => !s.IsPackageOnly) ?? ServiceVariants.FirstOrDefault();
                }
                return serviceItemVariant;
            }
        }

        public ServiceItemViewModel(ServiceItem model, ViewModelContext context)
            : base(model, context)
        {
            // The model is passed to the base constructor and then loaded again through
            // UpdateModel.
            UpdateModel(model);
        }
    }
}
