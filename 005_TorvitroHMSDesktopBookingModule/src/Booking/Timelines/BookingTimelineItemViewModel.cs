/*
 * Wraps one ReservationTimeline entry of a booking for display and editing, passing most
 * properties straight through to the model and resolving ids through the shared Dictionaries.
 * Child view models (packages, service items, layout) and money wrappers are built on first read
 * and kept in private fields. The cost and tax sums read those cached collections and add them to
 * the model's stay amounts. CmdEditStayPrice opens a change-price dialog, sends the result to the
 * booking service through the task manager, and on success hands the returned model back to the
 * owning BookingViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Logging;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Common.Booking.BulkOperations;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Timelines
{
/// <summary>
/// Implements IStayDateRangeInfo over the timeline model; the booking reference is used only for
/// the price-change flow, and the transaction list only for the local currency id.
/// </summary>
public sealed class BookingTimelineItemViewModel : ContextAwareViewModel<ReservationTimeline>,IStayDateRangeInfo
{
        private readonly BookingViewModel _booking;
        private readonly ViewModelContext _context;
        /// <summary>
        /// Transactions passed in by the caller; only the first one is read, for its
        /// LocalCurrencyId.
        /// </summary>
        private readonly List<Transaction> _transactionsModel;

        private ICommand _cmdAddService;
        private LayoutViewModel _layout;
        private ObservableCollection<BookingPackageViewModel> _packages;
        private MoneyViewModel _priceLocalCurrency;
        private MoneyViewModel _price;
        private string _packagesStr;
        private List<BookingTimelineServiceItemViewModel> _serviceItems;
        private MoneyViewModel _totalPrice;
        private MoneyViewModel _stayPriceLocalCurrencyOriginal;
        private MoneyViewModel _stayPriceOriginal;
        private ICommand _cmdEditStayPrice;

        private static readonly ILog Log = LogManager.GetLogger<BookingTimelineItemViewModel>();

        /// <summary>
        /// The booking, context and transaction list are stored before the model is applied through
        /// UpdateModel.
        /// </summary>
        public BookingTimelineItemViewModel(BookingViewModel booking, ViewModelContext context, ReservationTimeline model,List<Transaction> transactionsModel)
            :base(context)
        {
            _booking = booking;
            _context = context;
            _transactionsModel = transactionsModel;
            UpdateModel(model);
        }

      
        public bool IsProcessed
        {
            get { return Model.IsProcessed; }
        }

        public bool AfterCheckOut
        {
            get { return Model.IsAfterCheckout; }
        }


        public bool CanEdit
        {
            get { return Model.StayPriceCanBeChanged(); }
        }

        /// <summary>
        /// For a stay charged per Day, the shared timeline counts as current when its end instant
        /// falls in the property's current date range; for any other charge unit, its start instant
        /// is tested instead.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                return (Model.Reservation.StayChargeUnit == (string)(EntityEnum<StayChargeUnit>)StayChargeUnit.Day
                    ? _context.CurrentProperty.CurrentDateRange.Contains(Model.SharedTimeline.DateRange.DateTimeTo)
                    : _context.CurrentProperty.CurrentDateRange.Contains(Model.SharedTimeline.DateRange.DateTimeFrom));
            }
        }

        public long Id { get { return Model.Id; } }

        
        public bool IsDeleted
        {
            get { return Model.IsDeleted; }
            set
            {
                // The equality guard skips both the model write and the change notification when
                // the flag is unchanged.
                if (Model.IsDeleted == value) return;
                Model.IsDeleted = value;
                OnPropertyChanged("IsDeleted");
            }
        }

        public long SharedTimelineId
        {
            get { return Model.SharedTimelineId; }
        }

        public long SharedBookingId
        {
            get { return Model.SharedTimeline.SharedBookingId; }
        }

        public DateTime DateFrom
        {
            get { return Model.DateRange.DateTimeFrom; }
        }

        public DateTime DateTo
        {
            get { return Model.DateRange.DateTimeTo; }
        }

        /// <summary>
        /// The attribute names DateFrom and DateTo as the properties this value depends on.
        /// </summary>
        [AffectedByProperties(new[] { "DateFrom", "DateTo" })]
        public DateTime Date
        {
            get { return Model.Date; }
        }

        /// <summary>
        /// Builds a label such as "05 Mar" when StayType is None, or "14:00 - 18:00 05 Mar" for a
        /// partial stay, where the times come from DateFrom and DateTo. The month text follows the
        /// current culture.
        /// </summary>
        public string CurrentDateStr
        {
            get
            {
                string fromToStr = string.Empty;

               
                    string dateStr = string.Format("{0:dd MMM}", Date);
                    if (StayType != StayDateRangeType.None)
                {
                    fromToStr = string.Format("{0:HH:mm} - {1:HH:mm} ", DateFrom, DateTo);
                }
                return fromToStr + dateStr;
            }
        }

        public DateRangeViewModel DateRange
        {
            // A new wrapper is created on every read, so two reads never return the same instance.
            get { return new DateRangeViewModel(Model.DateRange); }
        }

        public RoomTypeViewModel RoomType
        {
          
            get
            {
                // Room type and room are looked up by the shared timeline's ids, not by ids on
                // this timeline.
                return Dictionaries.RoomType.Get(Model.SharedTimeline.RoomTypeId);
                

            }
         }

        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(Model.SharedTimeline.RoomId); }
        }

        public RateViewModel Rate
        {
            get { return Dictionaries.Rate.Get(Model.RateId); }
        }


        public Fraction PaymentsShareCoefficient
        {
            get { return Model.PaymentShareFraction; }
            set
            {
                // Same guard pattern as IsDeleted: an equal fraction causes no write and no
                // notification.
                if (Model.PaymentShareFraction == value) return;
                Model.PaymentShareFraction = value;
                OnPropertyChanged("PaymentsShareCoefficient");
            }
        }

        public DiscountViewModel Discount
        {
            get { return Dictionaries.Discount.Get(Model.DiscountId); }
            set
            {
                // A null value never hits the early return, so clearing an already empty discount
                // still writes null and raises the notification.
                if (value != null && Model.DiscountId == value.Id) return;
                Model.DiscountId = value==null?(long?)null:value.Model.Id;
                OnPropertyChanged("Discount");
            }

        }

        public ObservableCollection<BookingPackageViewModel> Packages
        {
            get
            {
                // Built once, skipping deleted packages. If Model.Packages is null the property
                // returns null, and the build is retried on the next read.
                if (_packages == null && Model.Packages != null)
                {

                    _packages = new ObservableCollection<BookingPackageViewModel>(
                        Model.Packages.Where(pk => !pk.IsDeleted).Select(b => new BookingPackageViewModel(this, b,_context))
                        );
                }

                return _packages;
            }
        }

        public string PackagesStr
        {
            // Joins the package names with ";" and caches the string. A null Packages leaves the
            // cache empty, so the join is attempted again on every read.
            get { return _packagesStr ?? (_packagesStr = Packages == null ? null : string.Join(";", Packages.Select(p => p.Package))); }
        }

        public List<BookingTimelineServiceItemViewModel> ServiceItems
        {
            get
            {
                // Keeps only service items that are not deleted and have no PackageId. Items
                // carrying a PackageId never appear in this list or in its sums.
                if (_serviceItems == null && Model.ServiceItems != null)
                {
                    _serviceItems = new List<BookingTimelineServiceItemViewModel>(
                        Model.ServiceItems.Where(si=>si.PackageId == null && !si.IsDeleted).Select(si => new BookingTimelineServiceItemViewModel(this, si, Dictionaries))
                        );
                }

                return _serviceItems;
            }
        }
        public LayoutViewModel Layout
        {
            // The layout wrapper is created once from Model.Layout on first read.
            get { return _layout ?? (_layout = new LayoutViewModel(Dictionaries,Model.Layout)); }
        }

        public ICommand CmdAddService
        {
            get
            {
                // Created once and always executable, because its can-execute delegate returns
                // true.
                return _cmdAddService ??
                           (_cmdAddService =
                               new NamedCommand("Add service item".Loc(), new DelegateCommand(CmdAddServiceExecute,() => true
                                   )).WithIcon("\uF067", true)
                                   );
            }
        }

        public Decimal PackagesCostInLocalCurrency 
        {
            get
            {

                // Each package adds its amount plus its correction. For example, packages of 100
                // with a −10 correction and 50 with none give 140, and a null collection gives 0.
                return Packages == null ? 0.0M : Packages.Sum(p => p.Amount.Amount + p.CorrectionAmount.Amount);
            }
        }

        public decimal PackagesIncludedTaxAmount
        {
            get
            {
                var packages = Packages;
                // Sums included tax plus correction tax per package, returning 0 when there are no
                // packages.
                return packages == null ? 0.0M : packages.Sum(p => p.IncludedTaxAmount + p.CorrectionIncludedTaxAmount);
            }
        }

        public decimal ServiceItemsCostInLocalCurrency
        {
            get
            {
                var items = ServiceItems;
                // Adds each service item's LocalPrice amount; a null list gives 0.
                return items == null ? 0.0M : items.Sum(p => p.LocalPrice.Amount);
            }
        }

        public decimal ServiceItemsIncludedTaxAmount
        {
            get
            {
                var items = ServiceItems;
                return items == null ? 0.0M : items.Sum(p => p.IncludedTaxAmount);
            }
        }

        /// <summary>
        /// Stay price in local currency plus package and service-item costs. For example, 900 + 140
        /// + 60 = 1100.
        /// </summary>
        public Decimal Total { get { return Model.StayPriceLocalCurrencyAmount + PackagesCostInLocalCurrency + ServiceItemsCostInLocalCurrency; } }

        public long? LocalCurrencyId
        {
            // Takes the local currency of the first transaction, or null when the list is empty.
            get { return !_transactionsModel.Any() ? (long?)null : _transactionsModel.First().LocalCurrencyId; }
        }

        public MoneyViewModel TotalPrice
        {
            // Captures Total and the currency on first read. Nothing in this class clears
            // _totalPrice, so later changes to packages or items are not reflected in it.
            get { return _totalPrice ?? (_totalPrice = new MoneyViewModel(Dictionaries, Total, LocalCurrencyId)); }
        }

        
       
        public MoneyViewModel StayPriceLocalCurrency
        {
            // The setter replaces only the cached wrapper and notifies; it never writes the amount
            // back to the model.
            get { return _priceLocalCurrency ?? (_priceLocalCurrency = new MoneyViewModel(Dictionaries,Model.StayPriceLocalCurrencyAmount, Model.StayPriceLocalCurrencyId)); }
            set
            {
                _priceLocalCurrency = value;
                OnPropertyChanged("StayPriceLocalCurrency");
            }
        }

        public MoneyViewModel StayPrice
        {
            get { return _price ?? (_price = new MoneyViewModel(Dictionaries, Model.StayPriceAmount,Model.StayPriceCurrencyId)); }
            set
            {
                _price = value;
                OnPropertyChanged("StayPrice");
            }
        }

        public decimal StayIncludedTaxAmount
        {
            // Null-safe sum over the stay transactions' included tax, falling back to 0.
            get { return Model?.StayTransactions?.Sum(t => t.IncludedTaxAmount) ?? 0.0M; }
        }

        public MoneyViewModel StayPriceLocalCurrencyOriginal
        {
            get
            {
                // Pairs the original local amount with the model's current local currency id,
                // since there is no separate original local currency field here.
                return _stayPriceLocalCurrencyOriginal ??
                       (_stayPriceLocalCurrencyOriginal =
                           new MoneyViewModel(Dictionaries, Model.OriginalStayPriceLocalCurrencyAmount,
                               Model.StayPriceLocalCurrencyId));
            }
        }

        public MoneyViewModel StayPriceOriginal
        {
            get
            {
                return _stayPriceOriginal ??
                       (_stayPriceOriginal = new MoneyViewModel(Dictionaries, Model.OriginalStayPriceAmount, Model.OriginalStayPriceCurrencyId));
            }
        }

        public ManualRateChangeReasonViewModel RateChangeReason
        {
            get { return Dictionaries.ManualRateChangeReason.Get(Model.RateChangeReasonId); }
            set
            {
                // Same rule as Discount: a null value always clears the id and notifies.
                if (value != null && Model.RateChangeReasonId == value.Id) return;
                Model.RateChangeReasonId = value == null ? (long?)null : value.Model.Id;
                OnPropertyChanged("RateChangeReason");
            }
        }


        public decimal? ComissionLimit
        {
            get { return Model.ComissionLimit; }
            set
            {
                // Only a differing value is written and announced, so a null-to-null assignment is
                // a no-op.
                if (Model.ComissionLimit != value)
                {
                    Model.ComissionLimit = value;
                    OnPropertyChanged("ComissionLimit");
                }
            }
        }

        public bool StayPriceModified
        {
            get
            {
               // True when a change reason is set or the amounts differ. For example, an original
               // of 1000 and a current price of 900 with no reason gives true.
               return Model.RateChangeReasonId != null || Model.OriginalStayPriceLocalCurrencyAmount != Model.StayPriceLocalCurrencyAmount;
            }
        }

        public Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.UserViewModel PriceModifiedUser
        {
            get { return Dictionaries.User.Get(Model.PriceModifiedUserId); }
        }


        public DateTime? PriceModifiedDate
        {
            get { return Model.PriceModifiedDate; }
        }

        
        public StayDateRangeType StayType
        {
            get { return Model.StayType; }
            set
            {
                if (Model.StayType == value) return;
                Model.StayType = value;
                OnPropertyChanged("StayType");
            }
        }

        public Decimal? StayAmountLocalCurrency
        {
            // Reads the cached wrapper, so a wrapper assigned through the setter wins over the
            // model's amount.
            get { return StayPriceLocalCurrency.Amount; }
        }

        public ICommand CmdEditStayPrice
        {
            get
            {
                // Created once; executing it also requires the Booking_ChangeStayPrice permission.
                // The bool? parameter chooses which currency the dialog starts in.
                return _cmdEditStayPrice
                       ?? (_cmdEditStayPrice =
                           new NamedCommand("CmdEditStayPrice".Loc(),
                               new DelegateCommand<bool?>(
                                   CmdEditStayPriceExecute,
                                   CmdEditStayPriceCanExecute))
                               .WithExecutePermissions(TorvitroPermission.Booking_ChangeStayPrice)
                           );
            }
        }


        private bool CmdEditStayPriceCanExecute(bool? inCurrency)
        {
            // Enablement mirrors CanEdit, which asks the model whether the stay price can be
            // changed; the parameter is ignored.
            return CanEdit;
        }





        private void CmdEditStayPriceExecute(bool? inCurrency)
        {
            // When inCurrency is true the request starts from the stay price in its own currency.
            // For false or null it starts from the local amount in the property's local currency.
            var request = new ChangeStayPriceRequest()
            {
                Booking = _booking.Model,
                NewPrice = inCurrency == true ? Model.StayPriceAmount : Model.StayPriceLocalCurrencyAmount,
                NewPriceCurrencyId = inCurrency == true ? Model.StayPriceCurrencyId : Context.CurrentProperty.LocalCurrencyId
            };

            // The dialog receives every timeline item of the booking. It runs from this item to
            // the last item whose StayType is None, which is null if no such item exists.
            var viewModel = new ChangeStayPriceViewModel(Context, request, _booking.Timeline.Items.ToArray())
            {
                TimelineFrom = this,
                TimelineTo = _booking.Timeline.Items.LastOrDefault(t => t.Model.StayType == StayDateRangeType.None),
                HasChanges = false
            };

            // Nothing is sent or logged unless the dialog returns true.
            if (Context.ModalDialogService.ShowDialog(viewModel))
            {
                Log.Info(
                    string.Format("{0}: DropOverriden={1}, Reason={2}, New price={3}",
                        "Processing accomodation amount change".Loc(),
                        viewModel.DropOverridenPrice, viewModel.Reason, viewModel.NewPrice));

                // The price change runs asynchronously through the task manager. The success
                // callback replaces the booking's model and marks it changed; the error callback
                // logs and returns whatever the booking's OnError returns.
                Context.TaskManager.Execute(new Quirco.Common.Infrastructure.Operations.Operation<BookingModel>(
                    "Change amount".Loc(), _booking.BookingService.SetStayPriceAsync(viewModel.Model), true),
                    m =>
                    {
                        Log.Info("Stay amount was successfully changed".Loc());
                        _booking.UpdateModel(m);
                        _booking.HasChanges = true;
                    },
                    ex =>
                    {
                        Log.Error("Amound changing error".Loc(), ex);
                        return _booking.OnError(null, ex);
                    });
            }
        }

        public bool EarlyInLateOut
        {
            // True for any partial-stay type, meaning any StayType other than None.
            get { return Model.StayType != StayDateRangeType.None; }
        }

        public long? StayPriceCurrencyId
        {
            get { return Model.StayPriceCurrencyId; }
        }

        private void CmdAddServiceExecute()
        {
           }
        public RateVariantViewModel RateVariant
        {
            get
            {
                // Searches the current rate's variants for the model's RateVariantId. The result
                // is null when no id is set or no variant matches.
                return Model.RateVariantId.HasValue
                    ? Rate.AllRateVariants.FirstOrDefault(x => x.Model.Id == Model.RateVariantId)
                    : null;
            }
        }
    }
}
