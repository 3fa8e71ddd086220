/*
 * Edits the hall (lodging) reservations of one group booking, both as a list and as a per-hall
 * timeline. The Lodgings collection wraps the model's reservation list. Add, copy and delete
 * commands change that list, and each change redraws the timeline through InvalidateTimelines.
 * InvalidateTimelines rebuilds every hall's appointments from the model. It also merges
 * occupations of the same halls by other bookings, reservations and repairs, which a background
 * query loads into _otherRoomOccupations. Selection is shared among SelectedItem, SelectedLodgings
 * and the timeline's own range selection. Copying also adds the cloned services to the group
 * booking's folio.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Shared;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using NamedCommand = Quirco.Common.Mvvm.Commands.NamedCommand;

namespace Torvitro.HMS.Desktop.BookingModule.Events
{
    public class GroupBookingEventViewModel : ContextAwareViewModel<GroupBooking>
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Occupations of lodging rooms that do not belong to this group booking. A background
        /// query in InvalidateTimelines fills this field, and it stays null until that query
        /// completes.
        /// </summary>
        private List<RoomOccupationInfo> _otherRoomOccupations;
        /// <summary>
        /// The range last selected on the timeline, with its hall. CmdAddHallItemExecute uses it
        /// for the new reservation's times and room.
        /// </summary>
        private Selection? _selection;
        private LodgingTimelineControlViewModel _timelines;
        private NestedObservableCollection<LodgingReservation, LodgingReservationViewModel> _lodgings;
        private ObservableCollection<ICommand> _commands;
        private LodgingReservationViewModel _selectedItem;
        private IEnumerable<RateViewModel> _rates;
        private NamedCommand _cmdCopyLodgingReservation;

        /// <summary>
        /// The order of steps matters. The model is set first, so InvalidateTimelines can read the
        /// reservations. That call also starts the occupation query and, through the Timelines
        /// getter, creates the timeline before its events are wired. SelectedItem is still null at
        /// that point, so no appointment is marked selected.
        /// </summary>
        public GroupBookingEventViewModel(GroupBookingViewModel groupBooking,
            BookingModuleViewModelContext context) : base(context)
        {
            GroupBooking = groupBooking;
            _context = context;
            UpdateModel(groupBooking.Model.GroupBooking);
            InvalidateTimelines(withReload: true);
            SelectedLodgings = new ObservableCollection<LodgingReservationViewModel>();
            SelectedLodgings.CollectionChanged += SelectedLodgingsOnCollectionChanged;
            Timelines.SelectionChanged += TimelinesOnSelectionChanged;
            Timelines.OpenAppointmentCommand = new DevExpress.Mvvm.DelegateCommand<LodgingReservationAppointment>(CmdOpenAppointmentExecute);

            // Hall reservations publish their changes on the context's aggregator.
            _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Subscribe(lr => { InvalidateTimelines(false); });
        }

        public GroupBookingViewModel GroupBooking { get; }

        private void SelectedLodgingsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null-conditional because the copy command is only created when Lodgings is first
            // read.
            CmdCopyLodgingReservation?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A set NavigateUrl takes precedence, as on synthetic reservation or repair entries. A
        /// foreign hall reservation opens its own group booking at the events anchor. An own
        /// reservation is selected in the list, and the SelectedItem setter then redraws the
        /// timeline with it highlighted.
        /// </summary>
        private void CmdOpenAppointmentExecute(LodgingReservationAppointment obj)
        {
            if (!string.IsNullOrEmpty(obj.NavigateUrl))
            {
                Context.HyperlinkManager.Navigate(new HyperlinkUri(obj.NavigateUrl));
                return;
            }

            if (obj.IsForeign)
                Context.HyperlinkManager.Navigate(new HyperlinkUri(HyperlinkGenerator.OpenGroupBooking(obj.Model.GroupBookingId, GroupBookingLink.AnchorEvents)));
            else
                SelectedItem = Lodgings?.FirstOrDefault(l => l.Id == obj.Model.Id);
        }

        private void InvalidateTimelines(bool withReload)
        {
            // Nothing is drawn until the group booking model carries a reservation list.
            if (GroupBooking?.Model?.GroupBooking?.LodgingReservations == null)
                return;
            // First pass: each hall gets only this model's reservations for that room, flagged as
            // selected when they match SelectedItem.
            foreach (LodgingResourceViewModel hall in Timelines.AvailableHalls)
            {
                hall.Appointments = new ObservableCollection<IAppointment>(
                    GroupBooking.Model.GroupBooking.LodgingReservations
                    .Where(r => r.RoomId == hall.Room.Id)
                    .Select(r =>
                    {
                        LodgingReservationAppointment ap = new LodgingReservationAppointment(r, _context)
                        {
                            IsSelected = SelectedItem is { } && r.Id == SelectedItem?.Id
                        };
                        return ap;
                    }));
            }

            if (withReload)
            {
                // The query is not awaited. Occupations it loads are merged only on a later call,
                // after the field has been set.
                Task.Run(async () =>
                {
                    // The window is the quota range widened by seven days on each side. For
                    // example, a quota of the 10th to the 12th queries the 3rd to the 19th, for
                    // active lodging room types only.
                    _otherRoomOccupations = await _context.PropertyService.GetRoomOccupationInfoAsync(new RoomFilter
                    {
                        PropertyId = GroupBooking.PropertyId,
                        DateFrom = GroupBooking.Quota.DateRange.DateTimeFrom.AddDays(-7),
                        DateTo = GroupBooking.Quota.DateRange.DateTimeTo.AddDays(7),
                        RoomTypeIds = Dictionaries.RoomType.GetAllActive().Where(rt => rt.IsLodging).Select(l => l.Id).ToList()
                    });
                    // Occupations tied to this group booking's own reservations are dropped,
                    // because the first pass already draws them from the model. Occupations with
                    // no lodging reservation, such as reservations and repairs, are kept.
                    _otherRoomOccupations = _otherRoomOccupations.Where(ro => ro.LodgingReservation == null || ro.LodgingReservation.GroupBookingId != GroupBooking.Id).ToList();
                });
            }

            // Second pass, only once foreign occupations exist. It replaces each hall's
            // appointments with the own reservations plus that hall's foreign occupations.
            if (_otherRoomOccupations?.Any() == true)
            {
                foreach (LodgingResourceViewModel hall in Timelines.AvailableHalls)
                {
                    hall.Appointments = new ObservableCollection<IAppointment>(
                        GroupBooking.Model.GroupBooking.LodgingReservations
                            .Where(r => r.RoomId == hall.Room.Id)
                            .Select(r =>
                            {
                                LodgingReservationAppointment ap = new LodgingReservationAppointment(r, _context)
                                {
                                    IsSelected = SelectedItem is {} && r.Id == SelectedItem?.Id,
                                    IsForeign = r.GroupBookingId != GroupBooking?.Id
                                };
                                return ap;
                            }).Concat(_otherRoomOccupations.Where(ro => ro.RoomId == hall.Room.Id).Select(ro => MapRoomOccupationToLodgingReservationAppointment(ro))));
                }
            }
        }

        /// <summary>
        /// Turns one room occupation into a timeline appointment. An occupation that carries
        /// another group's hall reservation is wrapped directly. Any other occupation gets a
        /// synthetic reservation whose assembly and disassembly bounds equal the occupation's
        /// bounds. It is always marked foreign.
        /// </summary>
        private LodgingReservationAppointment MapRoomOccupationToLodgingReservationAppointment(RoomOccupationInfo ro)
        {
            LodgingReservationAppointment la;
            string navigateUrl;
            if (ro.LodgingReservation != null)
            {
                la = new LodgingReservationAppointment(ro.LodgingReservation, _context)
                {
                    IsForeign = ro.LodgingReservation.GroupBookingId != GroupBooking?.Id
                };
                return la;
            }

            LodgingReservation roLodgingReservation = new LodgingReservation
            {
                StartDate = ro.DateTimeFrom,
                AssemblyStart = ro.DateTimeFrom,
                EndDate = ro.DateTimeTo,
                DisassemblyEnd = ro.DateTimeTo,
                RoomId = ro.RoomId,
            };
            navigateUrl = string.Empty;

            // A booking occupation shows its reservation name, number, notes, guest total and
            // rate, with a missing rate stored as 0. Clicking it opens the booking.
            if (ro.ReservationInfo != null)
            {
                roLodgingReservation.GroupBooking = new GroupBooking
                {
                    Name = "Reservation: {0}".LocFormat(ro.ReservationInfo.ReservationName),
                    GenericNo = ro.ReservationInfo.GenericNo
                };

                roLodgingReservation.Notes = ro.ReservationInfo.Notes;
                roLodgingReservation.GuestsCount = ro.ReservationInfo.Layout.GetTotalGuestsCount();
                roLodgingReservation.RateId = ro.ReservationInfo.RateId ?? 0;
                navigateUrl = HyperlinkGenerator.OpenBooking(ro.ReservationInfo.ReservationId);
            }

            // A repair occupation is labelled with its repair type and request id. When both parts
            // are present, this block runs last, so its name, notes and link replace the
            // booking's.
            if (ro.RepairRequest != null)
            {
                RepairTypeViewModel rt = Dictionaries.RepairType.Get(ro.RepairRequest.RepairTypeId);
                roLodgingReservation.GroupBooking = new GroupBooking
                {
                    Name = "Repair: {0}".LocFormat(rt.Name),
                    GenericNo = ro.RepairRequest.Id.ToString()
                };

                roLodgingReservation.Notes = ro.RepairRequest.Notes;
                navigateUrl = HyperlinkGenerator.OpenOrCreateRepairRequest(ro.RepairRequest.Id);
            }

            return new LodgingReservationAppointment(roLodgingReservation, _context){IsForeign = true, NavigateUrl = navigateUrl};
        }

        /// <summary>
        /// Only the range is stored here; it is read when a hall reservation is added.
        /// </summary>
        private void TimelinesOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _selection = e.Selection;
        }

        public LodgingTimelineControlViewModel Timelines
        {
            get
            {
                // Created lazily. The first view starts at the later of the quota's start date and
                // the property's current date. For example, a quota starting on the 5th with a
                // current date of the 8th opens on the 8th.
                if (_timelines == null)
                {
                    _timelines = new LodgingTimelineControlViewModel(_context);
                    if (GroupBooking?.Quota?.DateRange != null)
                    {
                        _timelines.StartDate = GroupBooking.Quota.DateRange.DateTimeFrom.Date > Context.CurrentProperty.CurrentDate
                            ? GroupBooking.Quota.DateRange.DateTimeFrom.Date
                            : Context.CurrentProperty.CurrentDate;
                    }
                }

                return _timelines;
            }
            set
            {
                _timelines = value;
                OnPropertyChanged(nameof(Timelines));
            }
        }

        /// <summary>
        /// The three discount properties store only the discount id on the model, and the getters
        /// resolve it through the discount dictionary. Setting null clears the id.
        /// </summary>
        public DiscountViewModel EquipmentDiscount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.EventEquipmentDiscountId);
            }
            set
            {
                Model.EventEquipmentDiscountId = value?.Id;
                OnPropertyChanged(nameof(EquipmentDiscount));
            }
        }
        public DiscountViewModel ServicesDiscount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.EventServicesDiscountId);
            }
            set
            {
                Model.EventServicesDiscountId = value?.Id;
                OnPropertyChanged(nameof(ServicesDiscount));
            }
        }
        public DiscountViewModel LodgingDiscount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.EventLodgingDiscountId);
            }
            set
            {
                Model.EventLodgingDiscountId = value?.Id;
                OnPropertyChanged(nameof(LodgingDiscount));
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<LodgingReservation, LodgingReservationViewModel> Lodgings
        {
            get
            {
                // Built on first access. When the model has no reservation list yet, an empty one
                // is created first.
                if (_lodgings == null)
                {
                    // Created when missing, so the collection wraps a list that the model holds.
                    if (Model.LodgingReservations == null)
                        Model.LodgingReservations = new List<LodgingReservation>();
                    // The collection's add command is replaced by CmdAddHallItemExecute, which
                    // fills in dates, room and defaults, and it needs the event edit permissions.
                    // Delete works on every selected reservation.
                    _lodgings = new NestedObservableCollection<LodgingReservation, LodgingReservationViewModel>(Model.LodgingReservations, BuildLodgingReservationViewModel, () => new LodgingReservation())
                    {
                        CmdAddItem = new NamedCommand(Loc("Add hall reservation"), new DelegateCommand(CmdAddHallItemExecute))
                        .WithKind(CommandKind.Create).WithIcon("\uF067")
                        .WithExecutePermissions(TorvitroPermission.Events_Edit, TorvitroPermission.Events_EditLodgingReservation),
                        CmdDeleteSelectedItem = new NamedCommand(Loc("Delete"), new DelegateCommand(CmdDeleteSelectedItemExecute, CmdDeleteSelectedItemCanExecute))
                    };
                    // The copy command lives here rather than in the constructor, so it exists
                    // only once Lodgings has been read.
                    CmdCopyLodgingReservation = new NamedCommand(Loc("Create copy"),
                        new DelegateCommand(CmdCopyLodgingReservationExecute, CmdCopyLodgingReservationCanExecute))
                        .WithIcon("\uF0C5")
                        .WithToolTip(Loc("Create a copy and shift selected items forward to 24h"))
                        .AsNarrow();
                }

                return _lodgings;
            }
            set
            {
                _lodgings = value;
                OnPropertyChanged(nameof(Lodgings));
            }
        }

        private bool CmdCopyLodgingReservationCanExecute()
        {
            return SelectedLodgings?.Any() == true;
        }

        private void CmdCopyLodgingReservationExecute()
        {
            // Copies the selected reservations as a block, keeping their spacing. The block moves
            // to the day after the last selected start, or to the property's current date if that
            // is later. For example, starts on the 3rd and 5th with a current date of the 4th give
            // next = 6th and an offset of 3 days, so the copies start on the 6th and 8th. With a
            // current date of the 10th, the offset is 7 days.
            IOrderedEnumerable<LodgingReservationViewModel> orderedByDate = SelectedLodgings.OrderBy(l => l.StartDate);
            DateTime next = orderedByDate.Last().StartDate.Date.AddDays(1);
            DateTime tom = next < CurrentProperty.CurrentDate ? CurrentProperty.CurrentDate : next;
            TimeSpan offset = tom - orderedByDate.First().StartDate.Date;

            List<LodgingReservationViewModel> lodgingReservationViewModels = new List<LodgingReservationViewModel>();
            foreach (LodgingReservationViewModel lr in orderedByDate)
            {
                // Only the listed fields are carried over. All four time bounds move by the same
                // offset, so assembly and disassembly margins stay the same.
                LodgingReservation newLodgingReservation = new LodgingReservation
                {
                    GroupBookingId = lr.Model.GroupBookingId,
                    GroupBooking = lr.Model.GroupBooking,
                    StartDate = lr.Model.StartDate.AddTicks(offset.Ticks),
                    EndDate = lr.Model.EndDate.AddTicks(offset.Ticks),
                    AssemblyStart = lr.Model.AssemblyStart.AddTicks(offset.Ticks),
                    DisassemblyEnd = lr.Model.DisassemblyEnd.AddTicks(offset.Ticks),
                    RoomId = lr.Model.RoomId,
                    EventTypeId = lr.Model.EventTypeId,
                    DiscountId = lr.Model.DiscountId,
                    CurrencyId = lr.Model.CurrencyId,
                    RateId = lr.Model.RateId,
                    GuestsCount = lr.Model.GuestsCount,
                    SeatingId = lr.Model.SeatingId,
                    AssemblyTimeMinutes = lr.Model.AssemblyTimeMinutes,
                    DisassemblyTimeMinutes = lr.Model.DisassemblyTimeMinutes,
                    Notes = lr.Model.Notes
                };
                newLodgingReservation.Services = new Collection<Service>(lr.Services?.Select(s =>
                    {
                        // Each service is cloned and moved by the offset. It gets a fresh
                        // CorrelationId and points back to the new reservation.
                        Service sm = (Service)s.Model.Clone();
                        sm.LodgingReservation = newLodgingReservation;
                        sm.SupplementDateTime = sm.SupplementDateTime.AddTicks(offset.Ticks);
                        sm.CorrelationId = Guid.NewGuid();
                        sm.StartDateTime = sm.StartDateTime.AddTicks(offset.Ticks);
                        sm.EndDateTime = sm.EndDateTime.AddTicks(offset.Ticks);
                        Transaction transaction = sm.Transaction?.Clone();
                        if (transaction != null)
                        {
                            // The cloned transaction keeps the original folio pocket. It is then
                            // reset to an unposted, scheduled, non-fiscal and uninvoiced state, so
                            // it can be posted again on its own.
                            transaction.FolioPocketId = sm.Transaction.FolioPocketId;
                            transaction.PostedDate = null;
                            transaction.PostedFactDateTime = null;
                            transaction.PostedUserId = null;
                            transaction.ScheduledDate = transaction.ScheduledDate.AddTicks(offset.Ticks);
                            transaction.CorrectionKind = CorrectionKind.Normal;
                            transaction.Status = (EntityEnum<TransactionStatus>)TransactionStatus.Scheduled;
                            transaction.FiscalState = FiscalState.Off;
                            transaction.PostFiscalState = FiscalState.Off;
                            transaction.LastFiscalOperation = null;
                            transaction.LastFiscalOperationId = null;
                            transaction.LastPostFiscalOperation = null;
                            transaction.LastPostFiscalOperationId = null;
                            transaction.Invoice = null;
                            transaction.InvoiceId = null;
                            transaction.UniqueId = null;
                            transaction.Timestamp = null;
                        }

                        // The clone's Transactions list is replaced by a one-item list holding the
                        // cloned transaction.
                        sm.Transactions = new List<Transaction>
                        {
                            transaction
                        };
                        return sm;
                    }).ToList());
                
                // Added through the collection, so the model list and view models stay in step,
                // then priced.
                LodgingReservationViewModel lodging = Lodgings.AddNewItem(newLodgingReservation);
                lodgingReservationViewModels.Add(lodging);
                
                lodging.UpdatePrice();
                // Every copied service is added to the folio's service list.
                foreach (Service copiedService in newLodgingReservation.Services ?? Enumerable.Empty<Service>())
                {
                    // The copied services also go into the folio's service list, so they appear
                    // there alongside the new reservations.
                    if (copiedService != null)
                        GroupBooking.Folio.Services.Items.Add(new ServiceViewModel(Context, copiedService));
                }
            };

            // The copies become the new selection, so running the command again chains another
            // block forward from them.
            SelectedLodgings.Clear();
            SelectedLodgings.AddRange(lodgingReservationViewModels);
            
            InvalidateTimelines(false);
        }

        private void CmdDeleteSelectedItemExecute()
        {
            // Iterates a snapshot, so changes to SelectedLodgings while items are deleted cannot
            // break the loop.
            LodgingReservationViewModel[] selectedLodgings = SelectedLodgings.ToArray();
            foreach (LodgingReservationViewModel lr in selectedLodgings)
            {
                // The model is marked deleted before the item is taken out of the collection. Only
                // items the delete command accepts are marked.
                if (_lodgings.CmdDeleteItem.CanExecute(lr))
                {
                    lr.Model.MarkDeleted(true);
                    _lodgings.CmdDeleteItem.Execute(lr);
                }
            }
        }
        
        /// <summary>
        /// Enabling depends on SelectedItem alone, even though execution acts on every item in
        /// SelectedLodgings.
        /// </summary>
        private bool CmdDeleteSelectedItemCanExecute()
        {
            return SelectedItem is { IsDeleteEnable: true };
        }

        public IEnumerable<EventTypeViewModel> EventTypes
        {
            get
            {
                return Dictionaries.EventType.GetAllActive();
            }
        }

        [UiAspect]
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                // Built once from InitializeCommands, in toolbar order.
                return _commands ?? (_commands = new ObservableCollection<ICommand>(InitializeCommands()));
            }
            set
            {
                _commands = value;
                OnPropertyChanged(nameof(Commands));
            }
        }

        /// <summary>
        /// Raised again whenever SelectedItem changes, through the attribute.
        /// </summary>
        [AffectedByProperties(nameof(SelectedItem))]
        public bool SelectedItemAvailable {
            get
            {
                return SelectedItem is { };
            }
        }
        
        [AffectedByProperties(nameof(SelectedItem))]
        public bool SelectedItemIsAllowEditing
        {
            get
            {
                return SelectedItem?.IsEditingAllowed == true;
            }
        }

        [UiAspect]
        public LodgingReservationViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            // The field is set before the redraw, so the timeline marks the new item. Writing to
            // Lodgings.SelectedItem keeps the list in step and creates the collection if it is
            // missing. A non-null selection also scrolls the timeline to its start date.
            set
            {
                _selectedItem = value;
                InvalidateTimelines(false);

                OnPropertyChanged(nameof(SelectedItem));

                if (Lodgings != null)
                    Lodgings.SelectedItem = value;

                if (Timelines != null && _selectedItem != null)
                {
                    Timelines.StartDate = _selectedItem.StartDate.Date;
                }
            }
        }
        public ObservableCollection<LodgingReservationViewModel> SelectedLodgings { get; }

        public IEnumerable<RateViewModel> Rates
        {
            get
            {
                // Cached on first read. It keeps active rates that apply to at least one lodging
                // room type.
                return _rates ?? (_rates = Dictionaries.Rate.GetAllActive().Where(r => r.ApplicableRoomTypes.Any(rt => rt.RoomType.IsLodging)));
            }
        }

        public NamedCommand CmdCopyLodgingReservation
        {
            get => _cmdCopyLodgingReservation;
            set
            {
                _cmdCopyLodgingReservation = value;
                OnPropertyChanged(nameof(CmdCopyLodgingReservation));
            }
        }

        #region [====== Initialisation ======]

        private IEnumerable<ICommand> InitializeCommands()
        {
            // Read for its side effect of building the collection and the copy command before they
            // are yielded.
            if (Lodgings != null)
            {
                yield return Lodgings.CmdAddItem;
                yield return CmdCopyLodgingReservation;
                yield return new SeparatorCommand();
                yield return Lodgings.CmdDeleteSelectedItem;
            }
        }

        /// <summary>
        /// The start is the timeline selection's start or, with none, the later of the quota
        /// arrival and the property's current date. The end is the selection's end or, with none,
        /// two hours after the start. Both are cut down to the whole hour. For example, an
        /// unselected arrival at 14:35 gives 14:00 to 16:00.
        /// </summary>
        private void CmdAddHallItemExecute()
        {
            DateTime nowInPropertyTimeZone = GroupBooking.Quota.ArrivalDate;
            // The property is looked up by id in the dictionary, and First throws if it is absent.
            DateTime currentProperty = Dictionaries.Property.First(p => p.Id == GroupBooking.PropertyId).CurrentDate;

            DateTime minDate = nowInPropertyTimeZone > currentProperty ? nowInPropertyTimeZone : currentProperty;
            DateTime startDateTime = !_selection.HasValue ? minDate : _selection.Value.StartDate;
            startDateTime = startDateTime.Date.AddHours(startDateTime.Hour);
            DateTime endDateTime = !_selection.HasValue ? startDateTime.AddHours(2) : _selection.Value.EndDate;
            endDateTime = endDateTime.Date.AddHours(endDateTime.Hour);

            // Defaults to the most common guest count among existing reservations. For example,
            // counts of 20, 20 and 50 give 20. A tie goes to the count seen first, and with no
            // reservations the default is 1.
            int guestsCount = Lodgings.GroupBy(l => l.GuestsCount).OrderByDescending(g => g.Count()).FirstOrDefault()?.Key ?? 1;

            // The room comes from the selected timeline hall and is -1 when there is none. The
            // event type is the first one in the dictionary, and the lodging discount and local
            // currency come from the group booking and the property.
            var lodging = Lodgings.AddNewItem(new LodgingReservation
            {
                GuestsCount = guestsCount,
                GroupBookingId = GroupBooking.Id,
                GroupBooking = GroupBooking.Model.GroupBooking,
                StartDate = startDateTime,
                EndDate = endDateTime,
                AssemblyStart = startDateTime,
                DisassemblyEnd = endDateTime,
                RoomId = _selection?.Resource is LodgingResourceViewModel resource ? resource.Room?.Id ?? -1 : -1,
                EventTypeId = Dictionaries.EventType.FirstOrDefault()?.Id,
                DiscountId = GroupBooking.Model.GroupBooking.EventLodgingDiscountId,
                CurrencyId = Context.CurrentProperty.LocalCurrencyId
            });

            lodging.UpdatePrice();

            // Selecting the new reservation redraws and scrolls the timeline. The explicit redraw
            // that follows repeats it.
            SelectedItem = lodging;
            InvalidateTimelines(false);
        }

        /// <summary>
        /// The factory the Lodgings collection calls for each reservation model; it passes this
        /// view model as the parent.
        /// </summary>
        private LodgingReservationViewModel BuildLodgingReservationViewModel(LodgingReservation arg)
        {
            return new LodgingReservationViewModel(arg, this, _context);
        }

        #endregion
    }
}
