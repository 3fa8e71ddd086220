/*
 * Presents one room type's row in a rate variant price matrix: the room amount, the enabled flag,
 * the packages attached to the row and the priced cells, one per matrix column. It relies on the
 * owning rate variant view model for currency, applicable packages, the column list and the base
 * rate variant, and reports package edits back to it through PackagesChanged. Cells are built
 * lazily over the model's cell list, hide soft-deleted cells and are sorted by column SortOrder.
 * CreateCellsForColumns fills an empty row with one zero cell per column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.Collections;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class RateVariantMatrixRowViewModel : DictionariesAwareViewModel<RateVariantMatrixRow> 
    {
        private readonly RateVariantViewModel _rateVariant;
        private readonly IEventAggregator _eventAggregator;
        private NestedObservableCollection<RateVariantMatrixCell, RateVariantMatrixCellViewModel> _cells;

        public CurrencyViewModel Currency
        {
            get { return _rateVariant.Currency; }
        }

        public long RoomTypeId
        {
            get { return Model.RoomTypeId; }
        }

        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Model.RoomTypeId); }
            set
            {
                if (value == null || Model.RoomTypeId != value.Id)
                {
                    Model.RoomTypeId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("RoomType");
                }
            }
        }


        public bool IsEnabled
        {
            get { return Model.IsEnabled; }
            set { Model.IsEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public decimal? RoomAmount
        {
            get { return Model.RoomAmount; }
            set { Model.RoomAmount = value; OnPropertyChanged("RoomAmount"); }
        }

        public List<PackageViewModel> AvailableItems
        {
            // Offers the rate's applicable packages that are active and not deleted; a new list is
            // built on each read.
            get { return _rateVariant.Rate.ApplicablePackages.Where(p => !p.Package.DeletedDate.HasValue && p.Package.IsActive).Select(x=>x.Package).ToList(); }
        }

        public List<object> Packages
        {
            // Null when the model has no package list; otherwise the non-deleted links, resolved
            // to package view models and typed as object.
            get { return Model.Packages == null ? null : Model.Packages.Where(x => !x.IsDeleted).Select(x => Dictionaries.Package.Get(x.PackageId)).Cast<object>().ToList(); }
            set
            {
                // Syncs by id difference: with old [3, 5] and new [5, 7], a link to 7 is added and
                // the link to 3 is marked deleted. The comparison is order-sensitive, so the same
                // ids in another order skip the early return, add and mark nothing, yet still
                // report to the parent and notify.
                if (value != null)
                {
                    if (Model.Packages == null)
                    {
                        Model.Packages = new List<RateVariantMatrixRowPackage>();
                    }
                    // Cast throws InvalidCastException if any item is not a PackageViewModel.
                    // Except yields distinct ids, so a repeated id adds only one link.
                    var newIds = value.Cast<PackageViewModel>().ToList().Select(x => x.Id).ToList();
                    var oldIds = Model.Packages.Where(x => !x.IsDeleted).Select(x => x.PackageId).ToList();
                    if(oldIds.SequenceEqual(newIds))
                        return;

                    foreach (var id in newIds.Except(oldIds))
                    {
                        Model.Packages.Add(new RateVariantMatrixRowPackage
                        {
                            PackageId = id,
                            RateVariantMatrixRow = Model
                        });
                    }
                    // Removed packages are marked deleted, not removed from the list, so the
                    // deletion can still be persisted. First picks the earliest entry with that
                    // id that is not already marked deleted.
                    foreach (var id in oldIds.Except(newIds))
                    {
                        Model.Packages.First(x => x.PackageId == id && !x.IsDeleted).MarkDeleted();
                    }
                }
                else if (Model.Packages != null)
                {
                    // A null value clears the row by marking every link deleted, including links
                    // already marked.
                    foreach (var package in Model.Packages)
                    {
                        package.MarkDeleted();
                    }
                }
                else if (Model.Packages == null)
                {
                    // There is nothing to clear, so the parent is not told and no notification is
                    // raised.
                    return;
                }
                // Reaching here means a change was applied; the owning rate variant is told before
                // bindings are notified.
                _rateVariant.PackagesChanged(this);
                OnPropertyChanged("Packages");
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<RateVariantMatrixCell, RateVariantMatrixCellViewModel> Cells
        {
            get
            {
                // Built once and cached. A missing model list is created first, so the collection
                // has a list to wrap.
                if (_cells == null)
                {
                    if (Model.Cells == null)
                    {
                        Model.Cells = new List<RateVariantMatrixCell>();
                    }
                    // The filter hides soft-deleted cells, and the sort orders cells by their
                    // column's SortOrder: adult columns first, then child classes in dictionary
                    // order.
                    _cells = new FilterableNestedObservableCollection<RateVariantMatrixCell, RateVariantMatrixCellViewModel>(Model.Cells, NewMatrixCellViewModel, a => !a.IsDeleted);
                    _cells.Sort(a => a.Column.SortOrder);
                }
                return _cells;
            }
        }

        public RateVariantMatrixCellViewModel GetCellAt(GuestClassType guestClass, int applicableGuestCount)
        {
            // Matches on the column's lower guest count only and ignores its upper bound; returns
            // null when no cell matches.
            return Cells.FirstOrDefault(a => a.Column.ApplicableGuestCountFrom == applicableGuestCount && a.Column.GuestClass == guestClass);
        }

        private RateVariantMatrixCellViewModel NewMatrixCellViewModel(RateVariantMatrixCell arg)
        {
            // A saved cell is matched by its column id; an unsaved one (id 0) is matched by
            // equality of the column model it references. Single throws unless exactly one column
            // matches.
            var rateMatrixColumnViewModel = _rateVariant.MatrixColumns.Single(col => arg.RateVariantMatrixColumnId > 0 && arg.RateVariantMatrixColumnId == col.Id || col.Model.Equals(arg.RateVariantMatrixColumn));
            return new RateVariantMatrixCellViewModel(this, rateMatrixColumnViewModel, arg, Dictionaries, _eventAggregator);
        }

        internal void CreateCellsForColumns(NestedObservableCollection<RateVariantMatrixColumn, RateVariantMatrixColumnViewModel> columns)
        {
            // Each call adds one cell per column, so running it on a row that already has cells
            // would duplicate them.
            if (Cells.Count != 0)
                throw new InvalidOperationException("Cells collection is not empty");

            foreach (var columnVm in columns)
            {
                // Each new cell is tied to this row and its column and starts as an entered,
                // non-computed value of 0.
                var cell = Cells.AddNewItem();
                cell.Row = this;
                cell.Column = columnVm;
                cell.IsComputed = false;
                cell.CellValue = 0;
            }
        }

        public RateVariantMatrixRowViewModel(RateVariantViewModel rateVariant, RateVariantMatrixRow model, DictionaryRegistry dictionaries, IEventAggregator eventAggregator)
            : base(dictionaries)
        {
            _rateVariant = rateVariant;
            _eventAggregator = eventAggregator;
            UpdateModel(model);
		}

        public RateVariantMatrixRowViewModel GetBaseRow()
        {
            // Null when this variant has no base variant; otherwise returns the base variant's row
            // for the same room type, where Single throws unless exactly one row matches.
            if (_rateVariant.BaseRateVariant == null)
            {
                return null;
            }
            return _rateVariant.BaseRateVariant.MatrixRows.Single(a => a.RoomType.Id == RoomType.Id);
        }
    }
}
