/*
 * Presents a booking's reservation timelines as a list of item view models, each paired with the
 * folio transactions scheduled inside its date range. It also offers totals over those items for
 * packages, services, stay, discount and grand total. The view model reads its booking model,
 * folio, rate data and permissions through the owning BookingViewModel and the shared
 * ViewModelContext. Its commands edit the selected stay or delete a charge, and they write results
 * back into that booking. Items, Commands and each command are built lazily on first access and
 * then cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.BookingModule.Shared;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Shared;
using Prism.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Infrastructure.Dialogs;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Timelines
{
    public sealed class BookingTimelineViewModel : ViewModel<BookingModel>, IHasCommands
    {
        private readonly BookingViewModel _booking;
        private readonly ViewModelContext _context;
        private readonly IEnumerable<TransactionViewModel> _transactions;

        private NamedCommand _cmdDeleteServiceItem;
        private NamedCommand _cmdEditTimeline;
        private ObservableCollection<ICommand> _commands;

        private ObservableCollection<BookingTimelineItemViewModel> _items;
        private BookingTimelineItemViewModel _selectedItem;

        /// <summary>
        /// The transactions are kept as a sequence and filtered again for each timeline when Items
        /// is first built.
        /// </summary>
        public BookingTimelineViewModel(ViewModelContext context, BookingViewModel booking, IEnumerable<TransactionViewModel> transactions)
        {
            _context = context;
            _booking = booking;
            _transactions = transactions;

            // Runs in the constructor so Model is assigned before any getter reads
            // Model.Reservation or Model.RateId.
            UpdateModel(booking.Model);
        }

        public ObservableCollection<BookingTimelineItemViewModel> Items
        {
            get
            {
                // Built once from non-deleted timelines ordered by start date; later changes to
                // the reservation's timelines do not rebuild this cached collection.
                return _items ?? (_items =
                    new ObservableCollection<BookingTimelineItemViewModel>(Model.Reservation.Timelines.Where(t => !t.IsDeleted).OrderBy(t => t.DateRange.DateTimeFrom).Select(
                        t => new BookingTimelineItemViewModel(_booking, _context, t, GetTransactionsForTimelineItem(t))
                        )));
            }
        }

        [UiAspect]
        public BookingTimelineItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");

                // Editing depends on the selection, so the command must re-query CanExecute
                // whenever it changes.
                CmdEditTimeline.RaiseCanExecuteChanged();
            }
        }

        public bool HasCurrencyStay
        {
            // Looks at every timeline, deleted ones included, and is true if any has a local
            // currency id different from its stay price currency id.
            get { return Model.Reservation.Timelines.Any(t => t.StayPriceLocalCurrencyId != t.StayPriceCurrencyId); }
        }

        public DictionaryRegistry Dictionaries
        {
            get { return _context.Dictionaries; }
        }

        public NamedCommand CmdEditTimeline
        {
            get
            {
                return _cmdEditTimeline ?? (_cmdEditTimeline =
                           new NamedCommand("CmdEdit".Loc(), new DelegateCommand(CmdEditTimelineExecute, CmdEditTimelineCanExecute))
                           .WithIcon("\uF040", false)
                           .WithExecutePermissions(TorvitroPermission.Booking_ModifyStayInfo)
                           );
            }
        }

        public NamedCommand CmdDeleteServiceItem
        {
            get
            {
                return _cmdDeleteServiceItem ?? (_cmdDeleteServiceItem = new NamedCommand("Delete".Loc(), new DelegateCommand<BookingTimelineServiceItemViewModel>(CmdDeleteServiceItemExecute, CmdDeleteServiceItemCanExecute))
                                                                             .WithExecutePermissions(TorvitroPermission.Booking_ModifyStayInfo)
                    );
            }
        }

        [UiAspect]
        public bool IsSplitted
        {
            get { return _booking.IsSplitted; }
        }

        public ObservableCollection<ICommand> Commands
        {
            get { return _commands ?? (_commands = InitializeCommands()); }
        }

        /// <summary>
        /// Uses a half-open range on the shared timeline: a transaction at exactly DateTimeFrom is
        /// included, one at DateTimeTo is not. For a stay from day 1 00:00 to day 3 00:00, a charge
        /// scheduled at day 3 00:00 falls to the next timeline. Results are sorted by date, then by
        /// Id.
        /// </summary>
        List<Transaction> GetTransactionsForTimelineItem(ReservationTimeline item)
        {
            return
                _transactions.Where(t => item.SharedTimeline.DateRange.DateTimeFrom <= t.ScheduledDate &&
                    t.ScheduledDate < item.SharedTimeline.DateRange.DateTimeTo && !t.IsDeleted)
                             .Select(t => t.Model)
                             .OrderBy(t => t.ScheduledDate)
                             .ThenBy(t => t.Id)
                             .ToList();
        }

        private bool CmdEditTimelineCanExecute()
        {
            // Processed timelines cannot be edited, and neither can anything when no item is
            // selected.
            return SelectedItem != null && !SelectedItem.Model.IsProcessed;
        }

        private void CmdEditTimelineExecute()
        {
            _booking.EditStayInfo(BookingStayInfoPart.Stay, SelectedItem);
        }

        private ObservableCollection<ICommand> InitializeCommands()
        {
            // These three commands are always present, in this order; the local-price refresh may
            // be appended after them.
            var commands = new ObservableCollection<ICommand>
                           {
                               CmdEditTimeline,
                               _booking.Folio.Services.CmdAddServiceItemCommand,
                               _booking.CmdRefreshPrices,
                           };


            if (Model.RateId != null)
            {
                var rate = Dictionaries.Rate.Get(Model.RateId);
                // Looks up the active currency whose Code is "%", if any, so a rate in that
                // currency is not treated as foreign.
                var netCurrency = Dictionaries.Currency.GetAllActive().FirstOrDefault(c => c.Code == "%");
                long? netCurrencyId = netCurrency?.Id;
                var isDifferentLocalCurrency = rate.Currency.Id != _booking.Folio.LocalCurrencyId && netCurrencyId != rate.Currency.Id;

                // The local-price refresh is offered only when the user is permitted, the rate's
                // currency differs from the folio's local currency, and it is not the "%"
                // currency.
                if (_context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Clients_Module_CompanyProfileChange) == PermissionEvaluationResult.Permit
                        && rate.Currency.Id != _booking.Folio.LocalCurrencyId
                        && isDifferentLocalCurrency)
                {
                    commands.Add(_booking.CmdRefreshLocalPrices);
                }
            }

            return commands;
        }

        private void CmdDeleteServiceItemExecute(BookingTimelineServiceItemViewModel obj)
        {
            // Only an explicit true from the confirmation dialog proceeds; false or null (dialog
            // closed) deletes nothing.
            bool? result = _context.ModalDialogService.ShowDialog(new ConfirmDialogViewModel("Delete charge".Loc() + '?', "Are you sure you want to delete the charge?".Loc() + " '" + obj.ServiceItem.Name + "'?", "Delete".Loc(), "CmdCancel".Loc()));
            if (result == true)
            {
                // The deletion runs as a background operation through the task manager. When it
                // completes, the callback replaces the booking's model with the returned one and
                // flags unsaved changes.
                _context.TaskManager.Execute(new Operation<FolioOperationResponse>("Delete a service item".Loc(),
                                          _booking.Folio.FolioService.DeleteServiceItemAsync(new FolioServiceRequest<DeleteServiceRequest>(_booking.PropertyId, _booking.Model, new DeleteServiceRequest(new[] { obj.Model }))),
                                          false),
                                          model =>
                                          {
                                              _booking.UpdateModel(model.Model);
                                              _booking.HasChanges = true;
                                          }
                                          );
            }
        }

        private bool CmdDeleteServiceItemCanExecute(BookingTimelineServiceItemViewModel arg)
        {
            return true;
        }



        public MoneyViewModel TotalPackages
        {
            get
            {
                // Totals are expressed in the current property's local currency and add up each
                // item's precomputed local-currency package cost.
                Price total = new Price(0, _context.CurrentProperty.LocalCurrencyId);
                if (Items != null)
                {
                    foreach (var t in Items)
                    {
                        total.Amount += t.PackagesCostInLocalCurrency;
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }

        public MoneyViewModel TotalServices
        {
            get
            {
                // Same pattern as TotalPackages, but summing each item's service-items cost in
                // local currency.
                Price total = new Price(0, _context.CurrentProperty.LocalCurrencyId);
                if (Items != null)
                {
                    foreach (var t in Items)
                    {
                        total.Amount += t.ServiceItemsCostInLocalCurrency;
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }

        public MoneyViewModel TotalStay
        {
            get
            {
                // Returns null for an empty list, so no currency can be chosen from a first item.
                if (Items != null && Items.Any())
                {
                    // The currency comes from the first item's stay price currency, or the
                    // property's local currency when that is null. Amounts from all items are
                    // added without conversion, and an item with no stay price counts as 0.
                    Price total = new Price(0, Items.First().StayPriceCurrencyId ?? _context.CurrentProperty.LocalCurrencyId);
                    foreach (var t in Items)
                    {
                        total.Amount += t.StayPrice?.Amount ?? 0;
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }
        public MoneyViewModel TotalStayLocalCurrency
        {
            get
            {
                Price total = new Price(0, _context.CurrentProperty.LocalCurrencyId);
                if (Items != null)
                {
                    foreach (var t in Items)
                    {
                        // A missing local-currency stay amount counts as 0.
                        total.Amount += t.StayAmountLocalCurrency.GetValueOrDefault();
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }

        public MoneyViewModel TotalDiscountedStay
        {
            get
            {
                Price total = new Price(0, _context.CurrentProperty.LocalCurrencyId);
                if (Items != null)
                {
                    foreach (var t in Items)
                    {
                        // Each item adds its original local-currency stay price minus its actual
                        // local stay amount. For example, original 100 and actual 80 adds 20, and
                        // a missing actual amount adds the full 100.
                        total.Amount += t.StayPriceLocalCurrencyOriginal.Amount - t.StayAmountLocalCurrency.GetValueOrDefault();
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }

        public MoneyViewModel Total
        {
            get
            {
                Price total = new Price(0, _context.CurrentProperty.LocalCurrencyId);
                if (Items != null)
                {
                    foreach (var t in Items)
                    {
                        total.Amount += t.Total;
                    }
                    return new MoneyViewModel(_context.Dictionaries, total);
                }
                return null;
            }
        }



        public bool FixComission
        {
            get
            {
                // True only when the property's FixCommission setting is explicitly true and the
                // booking has at least one reservation agent; a null agent list gives false.
                return _context.CurrentProperty.PropertyConfiguration.BookingSettings.FixCommission == true && _booking.ReservationAgents?.Any() == true;
            }
        }
        #region CmdChargeStayDiscount


        private INamedCommand _cmdChargeStayDiscount;
        public INamedCommand CmdChargeStayDiscount
        {
            get
            {
                return _cmdChargeStayDiscount ?? (_cmdChargeStayDiscount =
                           new NamedCommand("CmdAddToAccDiscountDifference", new DelegateCommand(CmdChargeStayDiscountExecute, CmdChargeStayDiscountCanExecute))
                           );
            }
        }

        /// <summary>
        /// Enabled while the summed stay discount is non-zero. It is recalculated from all items on
        /// every query.
        /// </summary>
        private bool CmdChargeStayDiscountCanExecute() => TotalDiscountedStay?.Amount != 0;

        private void CmdChargeStayDiscountExecute()
        {
            // The dialog comes preconfigured from the folio and is then filled in. Count is the
            // number of items whose stay price was modified, and the amount is the total discount
            // in local currency.
            AddTransactionDialogViewModel dialog = _booking.Folio.BuildChargeItemDialogModel();

            dialog.DataContext.Count = Items.Count(itm => itm.StayPriceModified);
            dialog.DataContext.LocalCurrencyAmount = TotalDiscountedStay.Amount;

            _context.ModalDialogService.ShowDialog(dialog);
        }

        #endregion
    }
}
