/*
 * Builds a request to post a transaction to a folio and keeps two models in step: Model, which
 * carries one detail line per service item variant when detalization is on, and NoDetailsModel,
 * which holds a single summary detail line. Choosing a transaction code drives most of the state.
 * OnTransactionCodeChanging copies the code's name and default sum, picks the default pocket, sets
 * the detail and discount flags, and rebuilds the service item rows with prices for the current or
 * scheduled date. The schedule, name, pocket and discount setters write to both models. Dependent
 * properties are marked with AffectedByProperties so they refresh after TransactionCode,
 * HasDetails, ServiceItems or Discount change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class AddTransactionRequestViewModel : ContextAwareViewModel<AddTransactionRequest>
    {
        /// <summary>
        /// Source of the context, the pocket list, the folio type used to filter service items, and
        /// the invoices handed to each pocket view model.
        /// </summary>
        private readonly FolioViewModel _folio;

        private NestedObservableCollection<TransactionDetails, AddTransactionServiceItemViewModel> _serviceItems;

        /// <summary>
        /// The constructor gives this model one detail line. LocalCurrencyAmount, Count, Comment
        /// and TransactionName reach that line through First(), so an empty Details list would make
        /// them throw.
        /// </summary>
        public AddTransactionRequest NoDetailsModel;

        /// <summary>
        /// These flags record that the user typed a name or amount. While set, a later code change
        /// keeps the user's value instead of copying the code's defaults.
        /// </summary>
        private bool _nameOverriden,_amountChanged;
        private bool _hasMarkedItems;

        public AddTransactionRequestViewModel(FolioViewModel folio, AddTransactionRequest model) : base(folio.Context)
        {
            _folio = folio;
            NoDetailsModel = new AddTransactionRequest
                {
                    Details =
                        new List<TransactionDetails>
                            {
                                new TransactionDetails
                                    {
                                        // The line starts in the property's local currency. A code
                                        // change later replaces this with the code's currency.
                                        CurrencyId =
                                            Context.CurrentProperty.LocalCurrencyId
                                    }
                            }
                };
            UpdateModel(model);
        }

        public bool IsScheduled
        {
            get
            {
                // Scheduling is stored only as the inverse of PostImmediately.
                return !Model.PostImmediately;
            }
            set
            {
                Model.PostImmediately = !value;
                NoDetailsModel.PostImmediately = !value;
                // Turning scheduling on sets the date to the property's current date, and turning
                // it off clears the date. Either way the change goes through the ScheduledDate
                // setter, which reloads prices.
                ScheduledDate = value ? MinimumScheduledDate : (DateTime?)null;
                OnPropertyChanged("IsScheduled");
            }
        }

        public DateTime? ScheduledDate
        {
            get
            {
                return Model.ScheduledDate;
            }
            set
            {
                if (Model.ScheduledDate == value)
                {
                    return;
                }
                Model.ScheduledDate = value;
                NoDetailsModel.ScheduledDate = value;
                OnPropertyChanged("ScheduledDate");
                // Passing the current code as both old and new reruns the rebuild, so variant
                // prices are fetched for the new date. The rows are recreated, so counts already
                // entered on them are replaced.
                OnTransactionCodeChanging(TransactionCode, TransactionCode); // To reload price
            }
        }

        public string TransactionName
        {
            get
            {
                return Model.Name;
            }
            set
            {
                if (Model.Name == value)
                {
                    return;
                }
                Model.Name = value;
                NoDetailsModel.Name = value;
                // The summary detail line carries the same name as its header.
                NoDetailsModel.Details.First().Name = Model.Name;
                _nameOverriden = true;
                OnPropertyChanged("TransactionName");
            }
        }

        public string Comment
        {
            get
            {
                return Model.Comment;
            }
            set
            {
                if (Model.Comment == value)
                {
                    return;
                }
                Model.Comment = value;
                // In NoDetailsModel the comment goes only onto its single detail line, not onto
                // the request header.
                NoDetailsModel.Details.First().Comment = value;
                OnPropertyChanged("Comment");
            }
        }

        public decimal? LocalCurrencyAmount
        {
            get
            {
                return NoDetailsModel.Details.First().Amount;
            }
            set
            {
                // The flag is set only on a real change, so rewriting the same value does not stop
                // later code changes from updating the sum.
                if (NoDetailsModel.Details.First().Amount != value)
                {
                    NoDetailsModel.Details.First().Amount = value;
                    OnPropertyChanged("LocalCurrencyAmount");
                    _amountChanged = true;
                }
            }
        }

        public decimal Count
        {
            get
            {
                return NoDetailsModel.Details.First().Count;
            }
            set
            {
                NoDetailsModel.Details.First().Count = value;
                // A code's default sum scales with the count: DefaultSum 150 and Count 3 give 450.
                // A zero default sum leaves the amount as entered. The assignment goes through
                // LocalCurrencyAmount, so it also sets _amountChanged.
                if(TransactionCode != null && TransactionCode.DefaultSum != 0)
                {
                    LocalCurrencyAmount = TransactionCode.DefaultSum * value;
                }
                OnPropertyChanged("Count");
            }
        }

        public bool HasMarkedItems
        {
            get
            {
                return _hasMarkedItems;
            }
            set
            {
                _hasMarkedItems = value;
                OnPropertyChanged("HasMarkedItems");
            }
        }

        public DateTime MinimumScheduledDate
        {
            get
            {
                // The earliest allowed scheduled date is the property's current business date, not
                // the machine clock.
                return Context.CurrentProperty.CurrentDate;
            }
        }

        public DateTime? MaximumScheduledDate
        {
            get
            {
                // Scheduling has no upper bound.
                return null;
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get
            {
                // Resolved from the stored id on every read. After clearing the code the id is 0,
                // and whatever the dictionary returns for it is used.
                return Dictionaries.TransactionCode.Get(Model.TransactionCodeId);
            }
            set
            {
                //if the assigment been done with the same value
                if ((value != null) && (Model.TransactionCodeId == value.Id))
                {
                    // Only a non-null value with the same id is skipped, so assigning null always
                    // runs the full rebuild.
                    return;
                }

                OnTransactionCodeChanging(TransactionCode, value);

                OnPropertyChanged("TransactionCode");
            }
        }

        public virtual void OnTransactionCodeChanging(TransactionCodeViewModel oldValue, TransactionCodeViewModel newValue)
        {
            if (!_nameOverriden)
            {
                if (newValue != null)
                {
                    // This assignment goes through the TransactionName setter, which sets
                    // _nameOverriden to true.
                    TransactionName = newValue.Name;
                }
                else
                {
                    TransactionName = null;
                }
                // This resets the flag the setter just raised, so the name keeps following the
                // code until the user edits it.
                _nameOverriden = false;
            }

            if (newValue != null && !_amountChanged)
            {
                // Example: DefaultSum 200 and Count 2 give 400. The setter raises _amountChanged,
                // so the next line clears it again.
                LocalCurrencyAmount = newValue.DefaultSum * Count;
                _amountChanged = false;
            }

            // The id must be stored and the pocket cache dropped before AvailablePockets is read
            // below, because that getter filters pockets by the code it reads from Model.
            Model.TransactionCodeId = newValue?.Model.Id ?? 0;
            _availablePockets = null;
            if (newValue?.DefaultFolioPocketId != null)
            {
                // If the code's default pocket was filtered out or is absent from the folio, the
                // previous pocket selection stays.
                var pocket = AvailablePockets.FirstOrDefault(a => a.StandardFolioPocketId == newValue.DefaultFolioPocketId);
                if(pocket != null) 
                    FolioPocket = pocket;
            }

            NoDetailsModel.TransactionCodeId = newValue?.Model.Id ?? 0;
            // When the code is cleared, the summary line's currency becomes null.
            NoDetailsModel.Details.First().CurrencyId = newValue?.Model.CurrencyId;

            HasDetails = newValue?.RequireDetalization ?? false;
            CanHaveDiscount = newValue?.ApplyDiscount ?? false;

            // Clearing Model.Details and dropping _serviceItems makes the ServiceItems getter wrap
            // the emptied list in a fresh collection on the next line.
            Model.Details.Clear();
            ServiceItems = null;
            var services = ServiceItems;
            // Users with this permission see service items from every department. Other users are
            // limited by VerifyDepartment.
            var allowAllDepartmentPosting =
                ((TorvitroPrincipal)Thread.CurrentPrincipal).CheckPermission(TorvitroPermission.Folio_AllowPostingForeignGroups) ==
                Quirco.Common.Entities.Permissions.PermissionEvaluationResult.Allow;

            var servCodes = AvailableServiceItems.Where(
            s => { return (allowAllDepartmentPosting || VerifyDepartment(s)) && VerifyApplicableFolioTypes(s); });

            // Set when any listed service item has a marking category.
            HasMarkedItems = false;
            foreach (var actualSc in servCodes)
            {
                if (!string.IsNullOrEmpty(actualSc.MarkingCategory))
                {
                    HasMarkedItems = true;
                }

                // Each variant that can be sold outside a package becomes its own row.
                foreach (var scv in actualSc.ServiceVariants.Where(x => !x.IsPackageOnly))
                {
                    // The row starts at count 0. Its price comes from the applicable price record
                    // for the scheduled date when scheduling is on, otherwise for the current
                    // business date, and is null when no record applies.
                    var details = new TransactionDetails
                    {
                        TransactionCode = TransactionCode.Code,
                        ServiceItemVariantId = scv.Id,
                        Count = 0M
                    };

                    //load price
                    scv.PriceItemCost = IsScheduled 
                        ? Dictionaries.GetSuitableApplicablePriceRecord(scv.Id, ScheduledDate.Value)?.ItemCost 
                        : Dictionaries.GetSuitableApplicablePriceRecord(scv.Id, Context.CurrentProperty.CurrentDate)?.ItemCost;

                    var item = new AddTransactionServiceItemViewModel(details, Context)
                    {
                        ServiceItem = actualSc,
                        ServiceItemVariant = scv
                    };
                    services.Add(item);
                }
            }
        }

        //дополнительно проверяем разрешение на пост в выбранном типе фолио
        private bool VerifyApplicableFolioTypes(ServiceItemViewModel serviceItem)
        {
            //если не задано, работает для обоих типов фолио
            if (serviceItem.ServiceGroup.ApplicableFolioTypes == null)
                return true;
            
            // The folio's type, cast to int, must appear in the group's list of allowed types.
            return serviceItem.ServiceGroup.ApplicableFolioTypesArray.Contains((int)_folio.Type);
        }

        /// <summary>
        /// The item's own department decides first. Only when the item has none does its service
        /// group decide, and a group without a department, or with id 0, is open to everyone.
        /// </summary>
        private static bool VerifyDepartment(ServiceItemViewModel serviceItem)
        {
            var principal = (TorvitroPrincipal)Thread.CurrentPrincipal;
            if (serviceItem.Department == null)
            {
                if (serviceItem.ServiceGroup.Department == null || serviceItem.ServiceGroup.Department.Id == 0)
                {
                    return true;
                }

                if (serviceItem.ServiceGroup.Department.Id == principal.UserProfile.DepartmentId)
                {
                    return true;
                }

                return false;
            }

            if (serviceItem.Department.Id == principal.UserProfile.DepartmentId)
            {
                return true;
            }

            return false; 
        }

        /// <summary>
        /// Cached pocket list. OnTransactionCodeChanging sets it to null so the next read rebuilds
        /// it.
        /// </summary>
        private NestedObservableCollection<FolioPocket, FolioPocketViewModel> _availablePockets;

        [AffectedByProperties(new[] { "TransactionCode" })]
        public NestedObservableCollection<FolioPocket, FolioPocketViewModel> AvailablePockets
        {
            get
            {
                if (_availablePockets != null)
                    return _availablePockets;
                
                // A folio with no pocket list gets an empty one, so the ordering below has
                // something to enumerate.
                if (_folio.Model.Pockets == null)
                    _folio.Model.Pockets = new List<FolioPocket>();
                // Pockets are ordered by their standard pocket's SortOrder. A pocket with no
                // matching standard pocket gets null and sorts first.
                var pockets = _folio.Model.Pockets.OrderBy(x => Dictionaries.StandardFolioPocket.FirstOrDefault(t => t.Id == x.StandardFolioPocketId)?.SortOrder).ToList();
              
                // Filtering applies only when the code lists applicable pockets. An empty list
                // means every pocket of the folio is offered.
                if (TransactionCode != null && TransactionCode.ApplicableFolioPockets.Any())
                {
                    //Filter
                    pockets =
                        pockets.Where(
                            p => TransactionCode.ApplicableFolioPockets.Any(ap => ap.StandardFolioPocketId == p.StandardFolioPocketId)).ToList();
                }

                _availablePockets = new NestedObservableCollection<FolioPocket, FolioPocketViewModel>(pockets,
                    a => new FolioPocketViewModel(_folio, a, Context, _folio.Invoices),
                    () => new FolioPocket());

                return _availablePockets;
            }
            set
            {
                _availablePockets = value;
                OnPropertyChanged("AvailablePockets");
            }
        }

        
        public FolioPocketViewModel FolioPocket
        {
            get
            {
                // Derived from the stored standard pocket id. It is null when that pocket is not
                // among the currently available ones.
                return AvailablePockets.FirstOrDefault(a => a.StandardFolioPocketId == Model.StandardFolioPocketId);
            }
            set
            {
                if (value != null && Model.StandardFolioPocketId == value.Model.StandardFolioPocketId)
                    return;
                // Assigning null stores 0 in both models.
                Model.StandardFolioPocketId = value?.Model.StandardFolioPocketId ?? 0;
                NoDetailsModel.StandardFolioPocketId = value?.Model.StandardFolioPocketId ?? 0;
                OnPropertyChanged("FolioPocket");
            }
        }

        public virtual bool HasDetails
        {
            get
            {
                // Detalization is stored as the group transaction flag of the request.
                return Model.CreateGroupTransaction;
            }

            set
            {
                if (Model.CreateGroupTransaction == value)
                {
                    return;
                }
                Model.CreateGroupTransaction = value;
                OnPropertyChanged("HasDetails");
            }
        }

        [AffectedByProperties(new [] { "TransactionCode" })]
        public bool CanChangeHasDetails
            => AvailableServiceItems.Any() && (!TransactionCode.RequireDetalization || TorvitroPermission.Folio_PostWithoutDetalization.IsPermissionAllowed());

        [AffectedByProperties(new[] { "ServiceItems" })]
        public List<ServiceItemViewModel> AvailableServiceItems
        {
            get
            {
                if (TransactionCode == null)
                {
                    return new List<ServiceItemViewModel>();
                }
                // Only active service items bound to the current code, with at least one variant
                // not limited to packages.
                return Dictionaries.ServiceItem.GetAllActive().Where(a =>
                {
                    return a.GetTransactionCodeId() == TransactionCode.Id
                           && a.ServiceVariants.Any(x => !x.IsPackageOnly);
                }).ToList();
            }
        }

        [ChildViewModel]
        [AffectedByProperties(new[] { "HasDetails", "Discount" })]
        public NestedObservableCollection<TransactionDetails, AddTransactionServiceItemViewModel> ServiceItems
        {
            get
            {
                if (_serviceItems == null)
                {
                    if (Model.Details == null)
                    {
                        Model.Details = new List<TransactionDetails>();
                    }
                    // Built lazily over Model.Details. Rows created by this factory get the
                    // current discount only when the code allows discounts.
                    _serviceItems = new NestedObservableCollection<TransactionDetails, AddTransactionServiceItemViewModel>(Model.Details,
                        a => new AddTransactionServiceItemViewModel(a, Context) { Discount = CanHaveDiscount ? Discount : null }, () => new TransactionDetails());
                }
                return _serviceItems;
            }
            set
            {
                _serviceItems = value;
                OnPropertyChanged("ServiceItems");
            }
        }

        [ChildViewModel]
        public DiscountViewModel Discount
        {
            get
            {
                // Looked up from the dictionary by the stored DiscountId, which may be null.
                return Dictionaries.Discount.Get(Model.DiscountId);
            }
            set
            {
                Model.DiscountId = value?.Id;
                NoDetailsModel.DiscountId = value?.Id;
                if (ServiceItems != null)
                {
                    // The new discount is pushed to every existing row. When the code does not
                    // allow discounts, each row gets null instead.
                    foreach (var item in ServiceItems)
                    {
                        item.Discount = CanHaveDiscount ? value : null;
                    }
                }
                OnPropertyChanged("Discount");
            }
        }

        private bool _canHaveDiscount;
        public bool CanHaveDiscount
        {
            get
            {
                return _canHaveDiscount;
            }
            set
            {
                // Set from the code's ApplyDiscount flag during a code change. The Discount setter
                // and the ServiceItems factory read it when giving discounts to rows.
                _canHaveDiscount = value;
                OnPropertyChanged("CanHaveDiscount");
            }
        }
    }
}
