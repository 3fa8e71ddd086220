/*
 * Adapts one daily rate entity for a price grid and a price-setting dialog. Its non-deleted rate
 * records are wrapped as view models and shown as one row per room type and one column per date,
 * over a window that starts at CurrentDate and whose length comes from CountViewMode. SetPrice is
 * the one path that writes prices, used both by the initialize command and by the dialog command.
 * Derived values such as the record list, rows, columns and room types are built lazily into
 * fields. Whenever records or the window change, those fields are set back to null and change
 * notifications are raised, so the next read rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Torvitro.HMS.Desktop.AdministrationModule.Rate.Settings;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

using Prism.Commands;

using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate
{
	public class DailyRateViewModel : ContextAwareViewModel<Entities.DailyRate>
	{
		/// <summary>
		/// Only read by CmdInitExecute, as the date span that initialization fills.
		/// </summary>
		private readonly DateRange _dateRange;

		public DailyRateViewModel(Entities.DailyRate model, ViewModelContext context, DateRange dateRange) : base(context)
		{
			_dateRange = dateRange;
			UpdateModel(model);
		}

		/// <summary>
		/// Тариф
		/// </summary>
		[ChildViewModel]
		public RateViewModel Rate
		{
			get
			{
				// Resolves the rate through the shared dictionaries and gives null when the entity
				// has no rate id.
				return Model.RateId.HasValue ? Dictionaries.Rate.Get(Model.RateId) : null;
			}

			set
			{
				// Assigning null stores 0, not null, so RateId.HasValue stays true after the rate
				// is cleared.
				if (Model.RateId == value?.Model.Id)
					return;
				Model.RateId = value?.Model.Id ?? 0;
				OnPropertyChanged();
			}
		}

		#region Records

		private List<RateRecordViewModel> _rateRecords;

		public List<RateRecordViewModel> RateRecords
		{
			get
			{
				// Built once from the entity's non-deleted records. Records that SetPrice creates
				// are appended to this cached list, not to Model.RateRecords, until an initialize
				// run copies them over. Stays null, and is retried on the next read, while the
				// entity's list is null.
				if (_rateRecords == null && Model.RateRecords != null)
					_rateRecords = new List<RateRecordViewModel>(Model.RateRecords.Where(r => !r.IsDeleted).Select(rr => new RateRecordViewModel(rr, Dictionaries, Context)));
				return _rateRecords;
			}
		}

		public void ClearRateRecords()
		{
			// Records are only flagged IsDeleted, not removed. The cached RateRecords list is
			// dropped so it is rebuilt without them.
			if (Model.RateRecords == null || !Model.RateRecords.Any())
				return;
			Model.RateRecords.ForEach(r => r.IsDeleted = true);
			_rateRecords = null;
			OnPropertyChanged(nameof(RateRecords));
			_rows = null;
			OnPropertyChanged(nameof(Rows));
			_columns = null;
			OnPropertyChanged(nameof(Columns));
			OnPropertyChanged(nameof(RequiredInit));
		}

		/// <summary>
		/// Validate runs first, so a request it rejects changes nothing. CmdSetPriceExecute turns
		/// such an exception into an error notification.
		/// </summary>
		private void SetPrice(SetDailyRatePriceParams request)
		{
			request.Validate();
			if (Model.RateRecords == null)
				Model.RateRecords = new List<RateRecord>();
			var dateRange = new DateRange(request.DateFrom.Value, request.DateTo.Value);
			foreach (var roomType in request.RoomTypes)
			{
				// Layout details that are not possible for this room type's standard guest count
				// are skipped. This is why one request can span room types of different sizes.
				var allPossibleDetails = RateRecordViewModel.GetAllPossibleDetails(roomType.StandardGuestCount, Dictionaries);
				foreach (var recordDetail in request.LayoutDetails.Where(l => allPossibleDetails.Any(d => d.GuestClassId == l.GuestClassId && d.Placement == l.Placement && d.NumberOfGuests == l.NumberOfGuests)))
				{
					var guestsLayout = new GuestsLayout(GuestClassType.Standard, recordDetail.NumberOfGuests);
					if (recordDetail.GuestClassId.HasValue)
						guestsLayout = new GuestsLayout(Dictionaries.GuestClass.Get(recordDetail.GuestClassId).GuestClassType, recordDetail.NumberOfGuests);
					if (recordDetail.Placement == PlacementEnum.Extra)
						guestsLayout.PutOnExtraBed = true;
					foreach (var date in dateRange.Dates)
					{
						// A null or empty weekday list means every date in the range. For example,
						// [Saturday, Sunday] prices only weekend dates.
						if (request.DaysOfWeek != null && request.DaysOfWeek.Any() && !request.DaysOfWeek.Contains(date.DayOfWeek))
							continue;
						// A record is matched by date and room type. A new record is appended
						// once, at its first layout detail, and later details for the same date
						// find it here.
						var rateRecord = RateRecords.FirstOrDefault(r => r.Date == date && r.RoomType.Id == roomType.Id);
						var update = rateRecord != null;
						if (rateRecord == null)
						{
							rateRecord = new RateRecordViewModel(new RateRecord
							{
								Date = date,
								DailyRate = Model,
								RoomTypeId = roomType.Id
							},
								Dictionaries, Context);
						}
						//find prices
						var existsPrice = rateRecord.GuestClassPrices.FirstOrDefault(p => p.Model.NumberOfGuests == recordDetail.NumberOfGuests &&
																					p.Model.GuestClassId == recordDetail.GuestClassId &&
																					p.Model.Placement == recordDetail.Placement);

						if (existsPrice == null)
						{
							existsPrice = new GuestClassPriceViewModel(new RateRecordDetail
							{
								NumberOfGuests = recordDetail.NumberOfGuests,
								GuestClassId = recordDetail.GuestClassId,
								Placement = recordDetail.Placement
							}, Dictionaries, Context);
							rateRecord.GuestClassPrices.Add(existsPrice);
						}
						// Price is written even when null, as it is during initialization.
						existsPrice.Price = request.Price;
						if (rateRecord.Model.IsNew && !update)
							RateRecords.Add(rateRecord);
					}
				}
			}
			// On initialize, the new view-model records are pushed into the model list. The caches
			// are then dropped so every derived view rebuilds from Model.RateRecords. Records that
			// already exist in the model list are not added again.
			if (request.Initialize)
			{
				// ToList materializes the new models before AddRange, because the Where filter
				// reads Model.RateRecords and would otherwise enumerate the list while it is being
				// modified.
				Model.RateRecords.AddRange(RateRecords.Select(rr => rr.Model).Where(m => !Model.RateRecords.Contains(m)).ToList());
				_rateRecords = null;
				OnPropertyChanged(nameof(RateRecords));
				_rows = null;
				OnPropertyChanged(nameof(Rows));
				_columns = null;
				OnPropertyChanged(nameof(Columns));
				OnPropertyChanged(nameof(RequiredInit));
				_roomTypes = null;
				OnPropertyChanged(nameof(RoomTypes));
				OnPropertyChanged(nameof(CurrentDateChangeVisible));
				UpdateDates();
			}
			OnPropertyChanged(nameof(HasQuota));
			// Published after every call, with or without initialization, so listeners refresh
			// their totals.
			Context.EventAggregator.GetEvent<RateRecordPriceChanged>().Publish(null);
		}

		/// <summary>
		/// Dropping the cached current, start and end dates lets them fall back to defaults taken
		/// from the new MinDate and MaxDate.
		/// </summary>
		private void UpdateDates()
		{
			OnPropertyChanged(nameof(MinDate));
			OnPropertyChanged(nameof(MaxDate));
			_currentDate = null;
			OnPropertyChanged(nameof(CurrentDate));
			_startDate = null;
			OnPropertyChanged(nameof(StartDate));
			_endDate = null;
			OnPropertyChanged(nameof(EndDate));
		}

		#endregion

		#region Columns

		private ObservableCollection<ColumnDefinition> _columns;

		/// <summary>
		/// Reset to null by ClearRateRecords, SetPrice initialization, CurrentDate and
		/// CountViewMode so the columns follow the current window.
		/// </summary>
		public ObservableCollection<ColumnDefinition> Columns => _columns ?? (_columns = InitializeColumns());

		private ObservableCollection<ColumnDefinition> InitializeColumns()
		{
			// Null rather than empty when there are no records, matching Rows.
			if (RateRecords == null || !RateRecords.Any()) return null;
			// Column index i binds to Items[i] of each row. Rows fills Items from the same
			// GetDates sequence, so both must enumerate identical dates in the same order.
			return new ObservableCollection<ColumnDefinition>(GetDates()
				.Select((date,index) =>new ColumnDefinition
				{
					Header = date.ToString("dd MMMM, ddd"),
					DataMemberBinding = new Binding($"Items[{index}]"),
					CellTemplateName = "Cell"
				}));
		}

		/// <summary>
		/// The loop below is inclusive, so count is the number of extra days: Week yields 7 dates,
		/// TwoWeek 14, Month 31. toDate is the last record date, because MaxDate is one day past
		/// it.
		/// </summary>
		IEnumerable<DateTime> GetDates()
		{
			var fromDate = CurrentDate;
			var toDate = MaxDate?.AddDays(-1);
			int count = 6;
			switch (CountViewMode)
			{
				case CountViewMode.Week:
					count = 6;
					break;
				case CountViewMode.TwoWeek:
					count = 13;
					break;
				case CountViewMode.Month:
					count = 30;
					break;
				default:
					count = 6; 
					break;
			}
			
			// The generic Min skips a null toDate. For example, in Week mode with CurrentDate on
			// day 10 and the last record on day 12, this gives min(day 16, day 12) = day 12, so
			// days 10 to 12 are shown.
			var futureMinDate = new DateTime?[] {fromDate.AddDays(count), toDate }.Min();
			// In All mode, or when paging is hidden, every date up to the last record is shown. If
			// toDate is null here, the loop yields nothing.
			if(CountViewMode==CountViewMode.All || !CurrentDateChangeVisible)
				futureMinDate = toDate;

			for (var date = fromDate; date <= futureMinDate; date=date.AddDays(1))
				yield return date;
		}
		#endregion

		#region Rows

		private ObservableCollection<RateRecordsRow> _rows;

		public ObservableCollection<RateRecordsRow> Rows
		{
			get
			{
				// The emptiness check comes before the cache, so an empty record set always gives
				// null.
				if (RateRecords == null || !RateRecords.Any())
					return null;
				// Each row holds one entry per window date. An entry is null where that room type
				// has no record for the date, which keeps the positions aligned with Columns.
				return _rows ?? (_rows = new ObservableCollection<RateRecordsRow>(RateRecords
						.GroupBy(r => r.RoomType)
						.Select(g => new RateRecordsRow
						{
							Title = g.Key,
							Items = GetDates()
							.Select(d =>g.FirstOrDefault(r => r.Date == d))
							.ToList()
						})));
			}
		}

		public void UpdatePrices()
		{
			if (RateRecords == null || !RateRecords.Any())
				return;
			foreach (var record in RateRecords)
				record.UpdatePrices();
		}

		#endregion

		#region Common

		/// <summary>
		/// Минимальная дата
		/// </summary>
		public DateTime? MinDate => (RateRecords?.Any() ?? false) ? RateRecords?.Min(s => s.Date) : default(DateTime?);

		/// <summary>
		/// Максимальная дата
		/// </summary>
		public DateTime? MaxDate => (RateRecords?.Any() ?? false) ? RateRecords?.Max(s => s.Date).AddDays(1) : null;

		private DateTime? _currentDate;

		/// <summary>
		/// Reads as (HasQuota and more than 31 distinct dates) or no quota. With a quota and at
		/// most 31 dates, paging is hidden and GetDates shows the whole span.
		/// </summary>
		public bool CurrentDateChangeVisible => HasQuota && RateRecords?.GroupBy(r => r.Date).Count() > 31 || !HasQuota;

		public bool HasQuota => Model.QuotaId.HasValue || Model.Quota != null;

		[UiAspect]
		public DateTime CurrentDate
		{
			get
			{
				if (_currentDate == null)
				{
					// Defaults to the earliest record date, or to the property's current date when
					// there are no records.
					var value = (RateRecords?.Any() ?? false) ? RateRecords?.Min(s => s.Date) : Context.CurrentProperty.CurrentDate;
					_currentDate = value ?? Context.CurrentProperty.CurrentDate;
					return _currentDate.Value;
				}

				return _currentDate.Value;
			}

			set
			{
				// There is no equality check, so every assignment rebuilds rows and columns and
				// re-evaluates both paging commands.
				_currentDate = value;
				_rows = null;
				OnPropertyChanged(nameof(Rows));
				_columns = null;
				OnPropertyChanged(nameof(Columns));
				OnPropertyChanged(nameof(CurrentDate));
				CmdPrevWeek.RaiseCanExecuteChanged();
				CmdNextWeek.RaiseCanExecuteChanged();
			}
		}

		

		private NamedCommand _cmdPrevWeek;

		public NamedCommand CmdPrevWeek
		{
			get
			{
				return _cmdPrevWeek ?? (_cmdPrevWeek = new NamedCommand("Previous week".Loc(),
										new DelegateCommand(CmdPrevWeekExecute, CmdPrevWeekCanExecute)).WithIcon("\uF060", true));
			}
		}

		private bool CmdPrevWeekCanExecute()
		{
			var date  = CurrentDate;
			if (RateRecords == null)
				return false;
			var minDate = MinDate;
			if (minDate == null)
				return false;
			// Enabled while the window starts after the earliest record date.
			return date > minDate.GetValueOrDefault();
		}

		private void CmdPrevWeekExecute()
		{
			var minDate = MinDate;
			if (minDate == null)
				return;
			// Steps back a week but never before MinDate. For example, with MinDate on day 3 and
			// CurrentDate on day 8, it lands on day 3.
			var newDate = CurrentDate.AddDays(-7);
			if (newDate < minDate.Value)
				newDate = minDate.Value;
			CurrentDate = newDate;
		}

		private NamedCommand _cmdNextWeek;

		public NamedCommand CmdNextWeek
		{
			get
			{
				return _cmdNextWeek ?? (_cmdNextWeek = new NamedCommand("Next week".Loc(),
										new DelegateCommand(CmdNextWeekExecute, CmdNextWeekCanExecute)).WithIcon("\uF061", true));
			}
		}

		private bool CmdNextWeekCanExecute()
		{
			var date = CurrentDate;
			if(RateRecords== null)
				return false;
			// Enabled only while CurrentDate is before MaxDate minus 7, that is, while a further
			// full week remains.
			var maxDate = MaxDate?.AddDays(-7);
			if (maxDate == null)
				return false;
			return date < maxDate.GetValueOrDefault();
		}

		private void CmdNextWeekExecute()
		{
			var maxDate = MaxDate;
			var minDate = MinDate;
			if (maxDate == null)
				return;
			var newDate = CurrentDate.AddDays(7);
			// Capped so that a full week still fits. For example, with the last record on day 20,
			// MaxDate is day 21 and the cap is day 14, so moving from day 10 lands on day 14.
			// minDate is non-null here because a non-null MaxDate implies records exist.
			if (newDate > maxDate.Value.AddDays(-7))
				newDate = maxDate.Value.AddDays(-7);
			if (newDate < minDate.Value)
				newDate = minDate.Value;
			CurrentDate = newDate;
		}

		/// <summary>
		/// True while no non-deleted records exist.
		/// </summary>
		public bool RequiredInit => !(RateRecords?.Any() ?? false);

		private NamedCommand _cmdInit;

		public NamedCommand CmdInit
		{
			get
			{
				return _cmdInit ?? (_cmdInit = new NamedCommand("Initialize daily prices".Loc(),
								   new DelegateCommand(CmdInitExecute)));
			}
		}

		private void CmdInitExecute()
		{
			// Rate must be set, since its Model and applicable room types are read. The single
			// layout detail has one guest with no guest class and a default placement, and
			// SetPrice keeps it only for room types whose possible details include it. Price is
			// left null.
			SetPrice(new SetDailyRatePriceParams
			{
				CurrentPropertyDate = _dateRange.DateTimeFrom,
				DateFrom = _dateRange.DateTimeFrom,
				DateTo = _dateRange.DateTimeTo,
				Rate = Rate.Model,
				LayoutDetails = new List<LayoutDetail>
				{
					new LayoutDetail
					{
						NumberOfGuests = 1
					}
				},
				RoomTypes = Rate.ApplicableRoomTypes.OrderBy(r => r.RoomType.SortOrder).Select(r => r.RoomType.Model).ToList(),
				Initialize = true
			});
		}

		private NamedCommand _cmdSetPrices;

		public NamedCommand CmdSetPrices
		{
			get
			{
				return _cmdSetPrices ?? (_cmdSetPrices = new NamedCommand("Set prices".Loc(),
								   new DelegateCommand(CmdSetPricesExecute)));
			}
		}

		private bool _cmdSetPricesOpened;

		private void CmdSetPricesExecute()
		{
			// The dialog is open while this flag is true, and CmdSetPriceExecute clears it in its
			// finally block.
			CmdSetPricesOpened = true;
		}

		public bool CmdSetPricesOpened
		{
			get { return _cmdSetPricesOpened; }
			set
			{
				if (_cmdSetPricesOpened == value)
					return;
				_cmdSetPricesOpened = value;
				OnPropertyChanged(nameof(CmdSetPricesOpened));
			}
		}

		private DateTime? _startDate;

		public DateTime? StartDate
		{
			get
			{
				// Defaults to the later of the earliest record date and the property's current
				// date.
				return _startDate ?? new DateTime?[] { MinDate, Context.CurrentProperty.CurrentDate }.Max();
			}

			set
			{
				if (_startDate == value)
					return;
				_startDate = value;
				// Clamped into [MinDate, MaxDate − 1]. Comparisons with a null MinDate or MaxDate
				// are false, so nothing is clamped when there are no records. If the start reaches
				// EndDate, EndDate is pushed to start + 1.
				if (_startDate < MinDate)
					_startDate = MinDate;
				if (_startDate >= MaxDate)
					_startDate = MaxDate.GetValueOrDefault().AddDays(-1);
				if (_startDate >= EndDate)
					EndDate = _startDate.GetValueOrDefault().AddDays(1);
				OnPropertyChanged(nameof(StartDate));
			}
		}

		private DateTime? _endDate;

		public DateTime? EndDate
		{
			get { return _endDate ?? MaxDate; }
			set
			{
				if (_endDate == value)
					return;
				_endDate = value;
				// Clamped into [MinDate, MaxDate]. If the end reaches StartDate, StartDate is
				// pulled to end − 1. That leaves start before end, so the two setters stop calling
				// each other after one step.
				if (_endDate < MinDate)
					_endDate = MinDate;
				if (_endDate > MaxDate)
					_endDate = MaxDate;
				if (_endDate <= StartDate)
					StartDate = _endDate.GetValueOrDefault().AddDays(-1);
				OnPropertyChanged(nameof(EndDate));
			}
		}

		public int CurrentTabIndex { get; set; }

		private NamedCommand _cmdSetPrice;

		public NamedCommand CmdSetPrice
		{
			get { return _cmdSetPrice ?? (_cmdSetPrice = new NamedCommand("Set prices".Loc(), new DelegateCommand(CmdSetPriceExecute,CmdSetPriceCanExecute))); }
		}

		private bool CmdSetPriceCanExecute()
		{
			return SelectedGuestClasses?.Any() == true && SelectedRoomTypes?.Any() == true;
		}

		private void CmdSetPriceExecute()
		{
			// The rate lookup sits outside the try, so its failures are not turned into a
			// notification.
			var rate = Dictionaries.Rate.Get(Model.RateId).Model;
			try
			{
				var request = new SetDailyRatePriceParams
				{
					CurrentPropertyDate = Context.CurrentProperty.CurrentDate,
					DateFrom = StartDate,
					DateTo = EndDate,
					Rate = rate,
					RoomTypes = SelectedRoomTypes.Select(r => r.Model).ToList(),
					Price = Price,
					LayoutDetails = _baseSelectedGuestClassesModel.Select(g => new LayoutDetail { GuestClassId = g.Model.GuestClassId, NumberOfGuests = g.Model.NumberOfGuests, Placement = g.Model.Placement }).ToList(),
					DaysOfWeek = SelectedDaysOfWeek.Select(kvp=>kvp.Key).ToList()
				};
				SetPrice(request);
			}
			catch (Exception exception)
			{
				Context.NotificationsManager.Show(NotificationLevel.Error, "Failed set price".Loc(), exception.Message);
			}
			finally
			{
				// The dialog closes whether the price was applied or an error was shown.
				CmdSetPricesOpened = false;
			}
		}

		#region Settings

		[UiAspect]
		public List<RoomTypeViewModel> RoomTypes
		{
			get
			{

				// Distinct room types among the records, ordered by SortOrder. The cache is reset
				// during SetPrice initialization.
				return _roomTypes ?? (_roomTypes = RateRecords?.Select(r => r.RoomType).
							 Distinct().OrderBy(r => r.SortOrder).ToList());
			}

			set
			{
				if (_roomTypes == value)
					return;
				_roomTypes = value;
				OnPropertyChanged(nameof(RoomTypes));
			}
		}

		private List<RoomTypeViewModel> _roomTypes;

		private List<RoomTypeViewModel> _baseSelectedRoomTypesModel;

		private ObservableCollectionEx<RoomTypeViewModel> _selectedRoomTypes;

		/// <summary>
		/// Выбранные типы номеров
		/// </summary>
		[UiAspect]
		public ObservableCollectionEx<RoomTypeViewModel> SelectedRoomTypes
		{
			get
			{
				if (_selectedRoomTypes == null)
				{
					if (_baseSelectedRoomTypesModel == null)
					{
						_baseSelectedRoomTypesModel = new List<RoomTypeViewModel>();
					}

					// The add and remove actions given to the collection keep
					// _baseSelectedRoomTypesModel in step with it.
					_selectedRoomTypes = new ObservableCollectionEx<RoomTypeViewModel>(SelectedRoomTypesAddAction,
						SelectedRoomTypesRemoveAction);
					_selectedRoomTypes.FinishInitialization();
				}
				return _selectedRoomTypes;
			}
		}

		private void SelectedRoomTypesRemoveAction(RoomTypeViewModel obj)
		{
			_baseSelectedRoomTypesModel.Remove(obj);
			CmdSetPrice.RaiseCanExecuteChanged();
			// The offered guest classes come from the records of the selected room types, so the
			// list is rebuilt and the old guest class selection is cleared.
			_guestClasses = null;
			OnPropertyChanged(nameof(GuestClasses));
			SelectedGuestClasses.Clear();
		}

		private void SelectedRoomTypesAddAction(RoomTypeViewModel obj)
		{
			if (!_baseSelectedRoomTypesModel.Contains(obj))
			{
				_baseSelectedRoomTypesModel.Add(obj);
				CmdSetPrice.RaiseCanExecuteChanged();
				_guestClasses = null;
				OnPropertyChanged(nameof(GuestClasses));
				SelectedGuestClasses.Clear();
			}
		}

		private ObservableCollection<GuestClassPriceViewModel> _guestClasses;

		[UiAspect]
		public ObservableCollection<GuestClassPriceViewModel> GuestClasses
		{
			get
			{
				if (_guestClasses == null)
				{
					if (!(SelectedRoomTypes?.Any() ?? false))
						return null;
					var records = new List<RateRecordViewModel>();
					foreach (var roomType in SelectedRoomTypes)
					{
						// Only the first record found for each room type is used, so its
						// GuestClassPrices stand for that room type's layouts.
						var rateRecord = RateRecords?.FirstOrDefault(r => r.RoomType.Id == roomType.Id);
						if (rateRecord != null)
							records.Add(rateRecord);
					}
					// Null when none of the selected room types has a record.
					if (records.Count == 0)
						return null;
					_guestClasses =
						new ObservableCollection<GuestClassPriceViewModel>(records.SelectMany(s => s.GuestClassPrices).Distinct());
				}
				return _guestClasses;
			}
		}

		private List<GuestClassPriceViewModel> _baseSelectedGuestClassesModel;

		private ObservableCollectionEx<GuestClassPriceViewModel> _selectedGuestClasses;

		/// <summary>
		/// Выбранные типы гостей
		/// </summary>
		[UiAspect]
		public ObservableCollectionEx<GuestClassPriceViewModel> SelectedGuestClasses
		{
			get
			{
				if (_selectedGuestClasses == null)
				{
					if (_baseSelectedGuestClassesModel == null)
					{
						_baseSelectedGuestClassesModel = new List<GuestClassPriceViewModel>();
					}

					// The actions given to the collection mirror it into
					// _baseSelectedGuestClassesModel, which CmdSetPriceExecute reads and
					// CmdSetPriceCanExecute depends on.
					_selectedGuestClasses = new ObservableCollectionEx<GuestClassPriceViewModel>(SelectedGuestClassesAddAction,
						SelectedGuestClassesRemoveAction);
					_selectedGuestClasses.FinishInitialization();
				}
				return _selectedGuestClasses;
			}
		}

		private void SelectedGuestClassesRemoveAction(GuestClassPriceViewModel obj)
		{
			_baseSelectedGuestClassesModel.Remove(obj);
			CmdSetPrice.RaiseCanExecuteChanged();
		}

		private void SelectedGuestClassesAddAction(GuestClassPriceViewModel obj)
		{
			if (!_baseSelectedGuestClassesModel.Contains(obj))
			{
				_baseSelectedGuestClassesModel.Add(obj);
				CmdSetPrice.RaiseCanExecuteChanged();
			}
		}

		private decimal? _price;

		[UiAspect]
		public decimal? Price
		{
			get { return _price; }
			set
			{
				if (_price == value)
					return;
				_price = value;
				OnPropertyChanged();
			}
		}

		private Dictionary<DayOfWeek, string> _daysOfWeek;

		public Dictionary<DayOfWeek, string> DaysOfWeek
		{
			get
			{
				if (_daysOfWeek == null)
				{
					_daysOfWeek = new Dictionary<DayOfWeek, string>();
					// DayNames index 0 is Sunday, so Monday to Saturday are added first and Sunday
					// is added last.
					for (var i = 1; i < 7; i++)
					{
						_daysOfWeek.Add((DayOfWeek)i, CultureInfo.CurrentCulture.DateTimeFormat.DayNames[i]);
					}
					_daysOfWeek.Add(DayOfWeek.Sunday, CultureInfo.CurrentCulture.DateTimeFormat.DayNames[0]);
				}
				return _daysOfWeek;
			}
		}

		private ObservableCollection<KeyValuePair<DayOfWeek, string>> _selectedDaysOfWeek;

		public ObservableCollection<KeyValuePair<DayOfWeek, string>> SelectedDaysOfWeek => _selectedDaysOfWeek
			?? (_selectedDaysOfWeek = new ObservableCollection<KeyValuePair<DayOfWeek, string>>());

		private CountViewMode _countViewMode;
		[UiAspect]
		public CountViewMode CountViewMode
		{
			get { return _countViewMode; }
			set
			{
				if (_countViewMode == value)
					return;
				_countViewMode = value;
				OnPropertyChanged(nameof(CountViewMode));
				// A new mode changes the window length, so columns and rows are rebuilt.
				_columns = null;
				OnPropertyChanged(nameof(Columns));
				_rows = null;
				OnPropertyChanged(nameof(Rows));
			}
		}

		#endregion

		#endregion
	}
}
