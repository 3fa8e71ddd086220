/*
 * Backs a search filter for fiscalization queue jobs and exposes the filter model's date range,
 * statuses and workstation as bindable properties. ResetFilter installs a fresh model for the
 * current property and workstation, covering the property's current date to the next day, and
 * drops the cached status collection so it is rebuilt. Status holds the selected statuses as an
 * array. The add and remove callbacks of the Statuses collection replace that array, so every
 * change goes through its setter and is announced.
 */
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using System;
using System.Linq;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    public sealed class FiscalizationQueueFilterViewModel : ViewModel<FiscalizationQueueFilter>, ISearchFilterViewModel
    {
        private readonly ViewModelContext _context;

        private ObservableCollectionEx<DictionaryEnumItem<FiscalizationQueueStatus, string>> _statuses;

        public FiscalizationQueueFilterViewModel(ViewModelContext context)
        {
            _context = context;
        }

        public DictionaryRegistry Dictionaries => _context.Dictionaries;

        public void ResetFilter()
        {
            UpdateModel(new FiscalizationQueueFilter
            {
                PropertyId = _context.CurrentProperty.Id,
                WorkstationId = _context.CurrentWorkstation.WorkstationId,
                DateRange = new DateRange(_context.CurrentProperty.CurrentDate, _context.CurrentProperty.CurrentDate.AddDays(1))
            });

            // Clearing the cache means the next read of Statuses creates a new collection and
            // gives the new model an empty status array.
            _statuses = null;
            OnPropertyChanged(nameof(Statuses));
        }

        public DateTime DateTimeFrom
        {
            // Relies on Model.DateRange being set, as ResetFilter does.
            get { return Model.DateRange.DateTimeFrom; }
            set
            {
                if (Model.DateRange.DateTimeFrom == value) return;
                Model.DateRange.DateTimeFrom = value;

                OnPropertyChanged(nameof(DateTimeFrom));
            }
        }

        public DateTime DateTimeTo
        {
            get { return Model.DateRange.DateTimeTo; }
            set
            {
                if (Model.DateRange.DateTimeTo == value) return;
                Model.DateRange.DateTimeTo = value;

                OnPropertyChanged(nameof(DateTimeTo));
            }
        }

        public FiscalizationQueueStatus[] Status
        {
            get { return Model.Statuses; }
            set
            {
                // Arrays are compared by reference, so any new array raises the change even when
                // its contents are the same.
                if (Model.Statuses == value) return;
                Model.Statuses = value;

                OnPropertyChanged(nameof(Status));
            }
        }

        public ObservableCollectionEx<DictionaryEnumItem<FiscalizationQueueStatus, string>> Statuses
        {
            get
            {
                if (_statuses == null)
                {
                    // Gives the callbacks a non-null array, because they ignore changes while
                    // Status is null.
                    if (Status == null) Status = new FiscalizationQueueStatus[0];

                    _statuses = new ObservableCollectionEx<DictionaryEnumItem<FiscalizationQueueStatus, string>>(StatusAddAction, StatusRemoveAction);
                    _statuses.FinishInitialization();
                }

                return _statuses;
            }
        }

        private void StatusAddAction(DictionaryEnumItem<FiscalizationQueueStatus, string> obj)
        {
            // Union also drops duplicates. Assigning a new array, instead of editing the old one,
            // makes the setter announce the change.
            if (Status != null && !Status.Contains(obj.Key))
                Status = Status.Union(new[] { obj.Key }).ToArray();
        }

        private void StatusRemoveAction(DictionaryEnumItem<FiscalizationQueueStatus, string> obj)
        {
            if (Status != null && Status.Contains(obj.Key))
            {
                var newStatus = Status.ToList();
                // Remove deletes only the first occurrence of the key.
                newStatus.Remove(obj.Key);

                Status = newStatus.Select(s => s).ToArray();
            }
        }

        public long? WorkstationId
        {
            get { return Model.WorkstationId; }
            set
            {
                if (Model.WorkstationId == value) return;

                Model.WorkstationId = value;
                OnPropertyChanged(nameof(WorkstationId));
            }
        }

        public WorkstationViewModel Workstation
        {
            // Searches the dictionary on every read; an id that is not found gives null.
            get { return Dictionaries.Workstation.FirstOrDefault(w => w.Id == Model.WorkstationId); }
            set
            {
                // Writes the same model field as WorkstationId but announces only Workstation, so
                // bindings to WorkstationId are not notified.
                if (Model.WorkstationId == value?.Id) return;

                Model.WorkstationId = value?.Id;
                OnPropertyChanged(nameof(Workstation));
            }
        }
    }
}
