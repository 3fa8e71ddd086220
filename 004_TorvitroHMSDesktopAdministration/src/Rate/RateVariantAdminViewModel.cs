/*
 * Backs the admin editor for one rate variant and builds on the shared rate variant view model. It
 * lets the user pick a base variant and a discount and inherit prices from it, add or remove price
 * matrix columns through the administration service, and add or drop matrix rows for room types.
 * It also lays out the price matrix grid and switches it between showing values and showing
 * formulas. Each server call goes through the owning rate's ExecuteServerOperation or
 * ExecuteConfirmableServerOperation. Each passes InvalidateCommands as the callback, so the three
 * commands re-evaluate whether they can run once the call returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class RateVariantAdminViewModel : RateVariantViewModel
    {
        private readonly IAdministrationServiceAsync _adminService;
        /// <summary>
        /// Kept apart from the base Context so that the base-discount dialog and the child variants
        /// built in NewChildRateVariantViewModel use the context given to this constructor.
        /// </summary>
        private ViewModelContext _context;

        public RateVariantAdminViewModel(RateViewModel rate, RateVariant model, ViewModelContext context, IAdministrationServiceAsync adminService, IEventAggregator eventAggregator)
            : base(rate, model, context, false, eventAggregator)
        {
            _context = context;
            _adminService = adminService;
            UpdateModel(model);
        }

        #region Аспекты

        private DiscountUnit _baseRateDiscountUnits;

        /// <summary>
        /// Ед. измерения скидки от базового тарифа
        /// </summary>
        [UiAspect]
        public DiscountUnit BaseRateDiscountUnits
        {
            get { return _baseRateDiscountUnits; }
            set
            {
                _baseRateDiscountUnits = value;
                OnPropertyChanged(() => BaseRateDiscountUnits);
            }
        }

        /// <summary>
        /// Starts at 100 in whatever unit BaseRateDiscountUnits holds. The value is sent unchanged
        /// inside DiscountInfo when the base discount is applied.
        /// </summary>
        private decimal _baseRateDiscountAmount = 100;

        /// <summary>
        /// Размер скидки от базового тарифа
        /// </summary>
        [UiAspect]
        public decimal BaseRateDiscountAmount
        {
            get { return _baseRateDiscountAmount; }
            set
            {
                _baseRateDiscountAmount = value;
                OnPropertyChanged(() => BaseRateDiscountAmount);
            }
        }

        private RateVariantViewModel _tempBaseRateVariant;

        /// <summary>
        /// Назначение базового варианта как временное (пока переключатель назначения базового варианта == true)
        /// </summary>
        [UiAspect]
        public RateVariantViewModel TempBaseRateVariant
        {
            get { return _tempBaseRateVariant; }
            set
            {
                // Исключаем холостой ход
                if (_tempBaseRateVariant == value)
                    return;
                // Если назначение базового варианта включено, то игнорируем временное назначение
                if (AddToBaseVariant)
                    BaseRateVariant = value;
                _tempBaseRateVariant = value;
                // The apply command's can-execute predicate reads this property, so it must be
                // re-queried here. Setting the property to null disables the command.
                CmdApplyBaseDiscount.RaiseCanExecuteChanged();
                OnPropertyChanged(() => TempBaseRateVariant);
            }
        }

        private DelegateCommand _cmdApplyBaseDiscount;

        /// <summary>
        /// Команда назначения вариант тарифа базовым и применения скидки
        /// </summary>
        public DelegateCommand CmdApplyBaseDiscount
        {
            get
            {
                // Created on first read and then reused. It can run only while TempBaseRateVariant
                // is set.
                return _cmdApplyBaseDiscount
                    ?? (_cmdApplyBaseDiscount = new DelegateCommand(CmdApplyBaseDiscountExecute, () => TempBaseRateVariant != null));
            }
        }

        /// <summary>
        /// Plain list kept in step with BaseColumns through its add and remove callbacks. The
        /// inherit request reads BaseColumns itself, not this list.
        /// </summary>
        private List<RateVariantMatrixColumnViewModel> _baseColumnsModel;
        private ObservableCollectionEx<RateVariantMatrixColumnViewModel> _baseColumns;

        /// <summary>
        /// Временная коллекция разрядности
        /// </summary>
        public ObservableCollectionEx<RateVariantMatrixColumnViewModel> BaseColumns
        {
            get
            {
                if (_baseColumns == null)
                {
                    if(_baseColumnsModel == null)
                        _baseColumnsModel = new List<RateVariantMatrixColumnViewModel >();
                    // The two callbacks mirror every later add and remove on the observable
                    // collection into _baseColumnsModel. The collection starts empty.
                    _baseColumns = new ObservableCollectionEx<RateVariantMatrixColumnViewModel>(BaseColumnAddAction, BaseColumnRemoveAction);
                    _baseColumns.FinishInitialization();
                }
                return _baseColumns;
            }
        }

        private void BaseColumnRemoveAction(RateVariantMatrixColumnViewModel obj)
        {
            // List.Remove returns false for an item that is not present, so removing an unknown
            // column is harmless.
            _baseColumnsModel.Remove(obj);
        }

        private void BaseColumnAddAction(RateVariantMatrixColumnViewModel obj)
        {
            // The Contains check keeps the backing list free of duplicates, even if the same
            // column view model is added twice.
            if (!_baseColumnsModel.Contains(obj))
            {
                _baseColumnsModel.Add(obj);
            }
        }

        /// <summary>
        /// Shows a confirm dialog first. Only after an explicit yes is TempBaseRateVariant promoted
        /// to BaseRateVariant, so cancelling leaves the base unchanged. It then sends one inherit
        /// request with the rate model, the base variant's model, this variant's model, the
        /// discount amount and unit, and the models of the chosen base columns.
        /// </summary>
        private void CmdApplyBaseDiscountExecute()
        {
            var confirmDialog = new ConfirmDialogViewModel(
                Loc("The appointment of the base variant"),
                Loc("The price matrix will be rebewed and the current positions will be lost. Are you sure?"),
                Loc("Redefine"), Loc("CmdCancel"));

            _context.ModalDialogService.ShowDialog(confirmDialog);
            // The dialog result is a nullable bool. Both false and null, such as closing the
            // dialog without choosing, abort the operation.
            if (confirmDialog.Result != true)
                return;
            BaseRateVariant = TempBaseRateVariant;

            Rate.ExecuteServerOperation(
                new Operation<Entities.Dictionaries.Rate>(
                    Loc("Discount application"),
                    _adminService.InheritRateVariantAsync(new InheritRateRequest(Rate.Model, BaseRateVariant?.Model, Model, new DiscountInfo(BaseRateDiscountAmount, BaseRateDiscountUnits), BaseColumns.Select(r => r.Model).ToArray())), true)
                , InvalidateCommands
                );
        }

        /// <summary>
        /// Признак цены за весь период
        /// </summary>
        public bool FixedPricePerPeriod
        {
            // Reads and writes straight through to the entity. An equal value is ignored, so no
            // change notification fires.
            get { return Model.FixedPricePerPeriod; }
            set
            {
                if (Model.FixedPricePerPeriod == value) return;
                Model.FixedPricePerPeriod = value;
                OnPropertyChanged(() => FixedPricePerPeriod);
            }
        }

        private ObservableCollection<RateVariantPackageItemPriceViewModel> _packagePrices;
        public ObservableCollection<RateVariantPackageItemPriceViewModel> PackagePrices
        {
            get
            {
                // Returns null while the entity has no package prices. Otherwise the wrappers are
                // built from the entity's list on first read and the same collection is returned
                // afterwards.
                if (Model.PackageItemPrices == null)
                    return null;
                return _packagePrices
                    ?? (_packagePrices = new ObservableCollection<RateVariantPackageItemPriceViewModel>(
                              Model.PackageItemPrices.Select(p => new RateVariantPackageItemPriceViewModel(p, Dictionaries))));
            }
        }

        /// <summary>
        /// Режим отображения данных
        /// </summary>
        public RateVariantMatrixPresentationMode _matrixPresentationMode;

        /// <summary>
        /// Режим отображения данных
        /// </summary>
        [UiAspect]
        public RateVariantMatrixPresentationMode MatrixPresentationMode
        {
            get
            {
                return _matrixPresentationMode;
            }
            set
            {
                // Only the paired per-guest-class columns change. For example, choosing Formulas
                // hides every CellValueColumnTemplate column and shows every
                // BaseDiscountAmountColumnTemplate column, while the three leading columns keep
                // their visibility.
                if (_matrixPresentationMode != value)
                {
                    _matrixPresentationMode = value;
                    foreach (var column in PriceMatrixColumns)
                    {
                        if (column.CellTemplateName == "CellValueColumnTemplate")
                        {
                            column.IsVisible = value == RateVariantMatrixPresentationMode.Values;
                        }
                        if (column.CellTemplateName == "BaseDiscountAmountColumnTemplate")
                        {
                            column.IsVisible = value == RateVariantMatrixPresentationMode.Formulas;
                        }
                    }
                    OnPropertyChanged(() => MatrixPresentationMode);
                }
            }
        }

        private ObservableCollection<ColumnDefinition> _priceMatrixColumns;

        public ObservableCollection<ColumnDefinition> PriceMatrixColumns
        {
            // Built on first read and cached. Later changes to MatrixColumns do not rebuild it
            // through this property.
            get { return _priceMatrixColumns ?? (_priceMatrixColumns = InitializeColumns()); }
        }

        private ObservableCollection<ColumnDefinition> InitializeColumns()
        {
            if (Model == null)
                return  null;

            // The three leading columns are always present. After them come two columns for each
            // matrix column that passes the guest class check.
            var columns = new ObservableCollection<ColumnDefinition>
            {
                new ColumnDefinition {Header = "Roomtype"},
                new ColumnDefinition {Header = "Package"},
                new ColumnDefinition { Header = "RoomAmount" }
            };
            // The index advances for every matrix column, including skipped ones, so a binding
            // path such as Cells[n] stays aligned with the column's position. For example, columns
            // A (active), B (inactive guest class) and C (active) give Cells[0] for A and Cells[2]
            // for C, and B gets no grid column.
            int num = 0;
            foreach (RateVariantMatrixColumnViewModel matrixColumnViewModel in MatrixColumns)
            {
                GuestClassViewModel guestClassViewModel = this.Context.CurrentProperty.GuestClasses.FirstOrDefault(g => g.GuestClassType == matrixColumnViewModel.GuestClass);
                // A matrix column whose guest class is not found among the current property's
                // guest classes is still shown. Only one matched to an inactive guest class is
                // left out.
                if (guestClassViewModel == null || guestClassViewModel.IsActive)
                {
                    columns.Add(new ColumnDefinition
                    {
                        Header = matrixColumnViewModel.DisplayName,
                        CellTemplateName = "CellValueColumnTemplate",
                        UniqueName = string.Format("Cells[{0}].CellValue", num),
                        IsVisible = true,
                        Tag = num
                    });
                    // The formula twin shares the header and Tag of the value column but starts
                    // hidden, so the grid first shows values.
                    columns.Add(new ColumnDefinition
                    {
                        Header = matrixColumnViewModel.DisplayName,
                        CellTemplateName = "BaseDiscountAmountColumnTemplate",
                        UniqueName = string.Format("Cells[{0}].FormulaText", num),
                        IsVisible = false,
                        Tag = num
                    });
                }

                ++num;
            }

            return columns;
        }

        #endregion

        #region Операции

        /// <summary>
        /// Keeps every child variant an admin view model that shares this instance's context,
        /// administration service and event aggregator.
        /// </summary>
        protected override RateVariantViewModel NewChildRateVariantViewModel(RateViewModel rate, RateVariantViewModel parentRateVariant, RateVariant rv, DictionaryRegistry dictionaries)
        {
            var res = new RateVariantAdminViewModel(rate, rv, _context, _adminService, _eventAggregator);
            return res;
        }

        /// <summary>
        /// Does nothing if a row for this room type id already exists. Otherwise it adds one row
        /// with one cell per matrix column. Each cell entity is linked to its column and row both
        /// by id and by reference, then goes into the row entity's Cells list. Its view model is
        /// attached with AddViewModelOnly.
        /// </summary>
        public void CreateMatrixRowIfNotExists(RoomTypeViewModel rt)
        {
            if (MatrixRows.Any(a => a.RoomType.Id == rt.Id)) return;

            var row = MatrixRows.AddNewItem();
            row.RoomType = rt;
            foreach (var column in MatrixColumns)
            {
                // The list is created inside the loop, so a variant with no matrix columns leaves
                // the row entity's Cells untouched.
                if (row.Model.Cells == null) row.Model.Cells = new List<RateVariantMatrixCell>();
                var cell = new RateVariantMatrixCell
                {
                    RateVariantMatrixColumn = column.Model,
                    RateVariantMatrixColumnId = column.Model.Id,
                    RateVariantMatrixRowId = row.Model.Id,
                    RateVariantMatrixRow = row.Model
                };
                row.Model.Cells.Add(cell);
                row.Cells.AddViewModelOnly(new RateVariantMatrixCellViewModel(row, column, cell, Dictionaries, _eventAggregator));
            }
        }

        /// <summary>
        /// Does nothing if no row matches the room type. The row's packages are only flagged as
        /// deleted, while its cells are cleared and the row itself is removed from MatrixRows.
        /// </summary>
        public void DeleteMatrixRow(RoomTypeViewModel deletingRoomType)
        {
            var row = MatrixRows.FirstOrDefault(a => a.RoomTypeId == deletingRoomType.Id);
            if (row == null) return;

            if (row.Model.Packages != null)
            {
                foreach (var package in row.Model.Packages)
                {
                    package.MarkDeleted(true);
                }
            }
            row.Cells.Clear();
            MatrixRows.Remove(row);
        }

        DelegateCommand _cmdAddColumn;
        public DelegateCommand CmdAddColumn
        {
            get
            {
                return _cmdAddColumn
                    ?? (_cmdAddColumn = new DelegateCommand(CmdAddColumnExecute, CmdAddColumnCanExecute));
            }
        }

        /// <summary>
        /// Always true, so this predicate never disables the add-column command.
        /// </summary>
        Boolean CmdAddColumnCanExecute()
        {
            return true;
        }

        void CmdAddColumnExecute()
        {
            // The dialog gets this variant and a callback. Its apply step ends in
            // OnAddColumnDialogApply.
            AddColumnDialogViewModel dialogViewModel = new AddColumnDialogViewModel(this, OnAddColumnDialogApply);
            Context.ModalDialogService.ShowDialog(dialogViewModel);
        }

        /// <summary>
        /// Returns true as soon as the server operation is started, not when it finishes. The new
        /// column is described by guest class type and ApplicableGuestCountTo.
        /// </summary>
        Boolean OnAddColumnDialogApply(AddColumnDialogViewModel arg)
        {
            ServiceRequest<Entities.Dictionaries.Rate, RateVariantColumnRequest> request =
                new ServiceRequest<Entities.Dictionaries.Rate, RateVariantColumnRequest>(Rate.Model,
                                                                                         new RateVariantColumnRequest
                                                                                         {
                                                                                             RateVariant = Model,
                                                                                             GuestClassType = arg.SelectedGuestClass,
                                                                                             ApplicableGuestCountTo = arg.ApplicableGuestCountTo
                                                                                         });

            Rate.ExecuteServerOperation(
                new Operation<Entities.Dictionaries.Rate>(
                    Loc("Adding the column"),
                    _adminService.AddRateVariantMatrixColumnAsync(request),
                    true), 
                InvalidateCommands);

            return true;

        }

        private DelegateCommand _cmdDeleteColumn;
        public DelegateCommand CmdDeleteColumn
        {
            get
            {
                return _cmdDeleteColumn
                    ?? (_cmdDeleteColumn = new DelegateCommand(CmdDeleteColumnExecute, () => true));
            }
        }

        /// <summary>
        /// Read-only view of the entity flag. It raises no change notification.
        /// </summary>
        public bool IsDeleted
        {
            get { return Model.IsDeleted; }
        }

        void CmdDeleteColumnExecute()
        {
            DeleteColumnDialogViewModel dialogViewModel = new DeleteColumnDialogViewModel(this, OnDeleteColumnDialogApply);
            Context.ModalDialogService.ShowDialog(dialogViewModel);
        }

        /// <summary>
        /// Identifies the column by guest class and ApplicableGuestCountFrom, whereas adding a
        /// column sends ApplicableGuestCountTo. Like the add path, it returns true once the
        /// operation has been started.
        /// </summary>
        Boolean OnDeleteColumnDialogApply(DeleteColumnDialogViewModel arg)
        {

            ServiceRequest<Entities.Dictionaries.Rate, RateVariantColumnRequest> request =
                new ServiceRequest<Entities.Dictionaries.Rate, RateVariantColumnRequest>(Rate.Model,
                                                                                         new RateVariantColumnRequest
                                                                                         {
                                                                                             RateVariant = Model,
                                                                                             GuestClassType = arg.SelectedMatrixColumn.GuestClass,
                                                                                             ApplicableGuestCountFrom = arg.SelectedMatrixColumn.ApplicableGuestCountFrom
                                                                                         });

            // The confirmable variant hands the lambda a value, nc, which is passed straight to
            // the remove call.
            Rate.ExecuteConfirmableServerOperation(
                                                   nc =>
                                                       new Operation<Entities.Dictionaries.Rate>(
                                                                Loc("AdministrationService_RemoveRateVariantMatrixColumn_Удаление_колонки"),
                                                                _adminService.RemoveRateVariantMatrixColumnAsync(request, nc), true), 
                                                   InvalidateCommands);
            return true;
        }

        /// <summary>
        /// Passed as the completion callback of every server operation in this class, so the three
        /// commands refresh their can-execute state afterwards.
        /// </summary>
        void InvalidateCommands()
        {
            CmdAddColumn.RaiseCanExecuteChanged();
            CmdDeleteColumn.RaiseCanExecuteChanged();
            CmdApplyBaseDiscount.RaiseCanExecuteChanged();
        }

        #endregion

        /// <summary>
        /// Hides the base property with a typed view of the same object. The cast throws
        /// InvalidCastException if the owning rate is not a RateAdminViewModel.
        /// </summary>
        public new RateAdminViewModel Rate
        {
            get { return (RateAdminViewModel)base.Rate; }
        }
    }
}
