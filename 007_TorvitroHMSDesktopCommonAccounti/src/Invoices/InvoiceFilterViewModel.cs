/*
 * Search-filter view model over an InvoiceFilter. Status and invoice-type selections are held in
 * observable collections whose add and remove callbacks copy each item's Code or Id into the
 * model's lists. The number, active flag and date ranges read and write the model directly. Lists,
 * collections and date ranges are created on first read, so the UI can bind before anything is
 * chosen. ResetFilter makes the filter active and returns the lists, collections, number and three
 * date ranges to empty. The constructor starts from a new InvoiceFilter.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoices
{
    public class InvoiceFilterViewModel : ContextAwareViewModel<InvoiceFilter>, ISearchFilterViewModel
    {
        private ObservableCollectionEx<InvoiceStatus> _invoiceStatuses;

        public ObservableCollectionEx<InvoiceStatus> InvoiceStatuses
        {
            get
            {
                if (_invoiceStatuses == null)
                {
                    // The model list is created before the collection, so the callbacks wired
                    // below always find a list to update.
                    if (Model.InvoiceStatuses == null)
                    {
                        Model.InvoiceStatuses = new List<string>();
                    }
                    _invoiceStatuses = new ObservableCollectionEx<InvoiceStatus>(InvoiceStatusAddAction, InvoiceStatusRemoveAction);
                    _invoiceStatuses.FinishInitialization();
                }
                return _invoiceStatuses;
            }
            set
            {
                _invoiceStatuses = value;
                OnPropertyChanged(() => InvoiceStatuses);
            }
        }

        private void InvoiceStatusRemoveAction(InvoiceStatus obj)
        {
            // Removing a code that is not in the list does nothing.
            if (Model.InvoiceStatuses.Contains(obj.Code))
            {
                Model.InvoiceStatuses.Remove(obj.Code);
            }
        }

        private void InvoiceStatusAddAction(InvoiceStatus obj)
        {
            // The check keeps codes unique; adding the same status twice leaves one entry.
            if (!Model.InvoiceStatuses.Contains(obj.Code))
            {
                Model.InvoiceStatuses.Add(obj.Code);
            }
        }


        private ObservableCollectionEx<InvoiceTypeViewModel> _invoiceTypes;

        public ObservableCollectionEx<InvoiceTypeViewModel> InvoiceTypes
        {
            get
            {
                if (_invoiceTypes == null)
                {
                    if (Model.InvoiceTypeIds == null)
                    {
                        Model.InvoiceTypeIds = new List<long>();
                    }
                    _invoiceTypes = new ObservableCollectionEx<InvoiceTypeViewModel>(InvoiceTypeAddAction, InvoiceTypeRemoveAction);
                    _invoiceTypes.FinishInitialization();
                }
                return _invoiceTypes;
            }
            set
            {
                _invoiceTypes = value;
                OnPropertyChanged(() => InvoiceTypes);
            }
        }

        private void InvoiceTypeRemoveAction(InvoiceTypeViewModel obj)
        {
            // Removing an id that is not in the list does nothing.
            if (Model.InvoiceTypeIds.Contains(obj.Id))
            {
                Model.InvoiceTypeIds.Remove(obj.Id);
            }
        }

        private void InvoiceTypeAddAction(InvoiceTypeViewModel obj)
        {
            // The check keeps ids unique in the model list.
            if (!Model.InvoiceTypeIds.Contains(obj.Id))
            {
                Model.InvoiceTypeIds.Add(obj.Id);
            }
        }



        /// <summary>
        /// Setting the collections to null clears the cached view collections; the model lists
        /// are cleared with them so the next read recreates both empty.
        /// </summary>
        public void ResetFilter()
        {
            // Both model lists are nulled before the collections, so reading either collection
            // recreates its list empty.
            IsActive = true;
            Model.InvoiceStatuses = null;
            Model.InvoiceTypeIds = null;
            InvoiceStatuses = null;
            InvoiceTypes = null;
            GenericNo = null;

            // These setters ignore the value passed, so assigning null simply empties each range.
            ArrivalDateRange = null;
            DepartureDateRange = null;
            InvoiceDateRange = null;
        }

        public bool IsActive
        {
            get { return Model.IsActive; }
            set
            {
                // Setting the current value again raises no change notification.
                if (Model.IsActive == value) return;
                Model.IsActive = value;
                OnPropertyChanged(() => IsActive);
            }
        }

        public string GenericNo
        {
            get { return Model.GenericNo; }
            set
            {
                // The comparison is ordinal string equality, so changing only the case still
                // counts as a change.
                if (Model.GenericNo == value) return;
                Model.GenericNo = value;
                OnPropertyChanged(() => GenericNo);
            }
        }


        public OpenDateRange ArrivalDateRange
        {
            // Reading the property writes a new empty range into the model when none exists, so
            // just binding to it fills the filter.
            get { return Model.ArrivalDateRange ?? (Model.ArrivalDateRange = new OpenDateRange()); }
            set
            {
                // Whatever value is assigned, even a non-null range, the model range is cleared;
                // the getter then supplies a new empty one.
                Model.ArrivalDateRange = null;
                OnPropertyChanged(() => ArrivalDateRange);
            }
        }

        public OpenDateRange DepartureDateRange
        {
            get { return Model.DepartureDateRange ?? (Model.DepartureDateRange = new OpenDateRange()); }
            set
            {
                // As with ArrivalDateRange, the assigned value is ignored and the model range is
                // cleared.
                Model.DepartureDateRange = null;
                OnPropertyChanged(() => DepartureDateRange);
            }
        }

        public OpenDateRange InvoiceDateRange
        {
            get { return Model.InvoiceDateRange ?? (Model.InvoiceDateRange = new OpenDateRange()); }
            set
            {
                // Any assignment clears the model range, and the next read creates a new empty
                // one.
                Model.InvoiceDateRange = null;
                OnPropertyChanged(() => InvoiceDateRange);
            }
        }

        public OpenDateRange CreatedDateRange
        {
            get { return Model.CreatedDateRange ?? (Model.CreatedDateRange = new OpenDateRange()); }
            set
            {
                // Any assignment clears the model range, and the next read creates a new empty
                // one.
                Model.CreatedDateRange = null;
                OnPropertyChanged(() => CreatedDateRange);
            }
        }


        public InvoiceFilterViewModel(ViewModelContext context) : base(context)
        {
            // The filter starts empty; its collections and ranges are filled in lazily on first
            // read.
            var filter = new InvoiceFilter();

            UpdateModel(filter);

        }
    }
}
