/*
 * Backs a modal dialog that adds a service to the folio of an owner. It builds the list of service
 * variants the user may post, narrows it by the chosen group and search text, keeps a start and an
 * end stay interval, and ends with a bool Result. The list is cached in a field that the Query,
 * SelectedServiceGroup and DateFrom setters clear, so the next read rebuilds it. Date changes and
 * edits in the child request go through a Delayer to a refresh. The refresh sends the request to
 * the folio service, replaces the model with the reply and, once a variant and both dates exist,
 * loads availability for the chosen range.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Data;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Services
{
  /// <summary>
  /// Result is false after Close and true after Add. CmdClosedExecuted is raised in both cases so
  /// the host can close the dialog.
  /// </summary>
  public sealed class ServiceItemAddViewModel : ViewModel<AddServiceRequest>, IBaseModalDialogViewModel<bool>
  {
    #region Fields

    private readonly IFolioServiceAsync _folioService;
    private readonly ViewModelContext _context;
    private NamedCommand _cmdAdd;
    private ICommand _cmdClose;
    private IEnumerable<ICommand> _mainCommands;
    private AddServiceRequestViewModel _serviceItem;
    private IStayDateRangeInfo _dateFrom;
    private IStayDateRangeInfo _dateTo;
    /// <summary>
    /// Candidate intervals that the date setters snap to when start and end cross; null when the
    /// caller passes none.
    /// </summary>
    private readonly IStayDateRangeInfo[] _stayIntervals;
    private readonly IHasFolio _owner;
    private readonly IAvailabilityServiceAsync _availabilityService;
    /// <summary>
    /// Cached view of the list. Null means the getter rebuilds it on the next read.
    /// </summary>
    private ICollectionView _serviceItemsAvailableOnReservationTimelines;
    private AvailabilityViewModel _availability;
    private string _query;
    private IEnumerable<ServiceGroupViewModel> _serviceGroups;
    private ServiceGroupViewModel _selectedServiceGroup;
    private ObservableCollection<Control> _secondaryCommands;

    #endregion

    /// <summary>
    /// Флаг того, нужно ли фильтровать коллекцию ServiceItemsAvailableOnReservationTimelines
    /// по факту вызова метода FilterServices
    /// </summary>
    public bool FilterSourceCollection { get; set; } = true;


    #region Constructors

    public ServiceItemAddViewModel(ViewModelContext context, AddServiceRequest model, IFolioServiceAsync folioService,
                                   IHasFolio owner, IAvailabilityServiceAsync availabilityService, IStayDateRangeInfo[] stayIntervals = null)
    {
      _context = context;
      _folioService = folioService;
      _stayIntervals = stayIntervals;
      _owner = owner;
      _availabilityService = availabilityService;
      // The request becomes Model first, because the lazily created ServiceItem child wraps Model.
      UpdateModel(model);

      // Preloaded for the property's current date. The list getter queries again, with DateFrom's
      // day, only after DateFrom clears this preset.
      ServiceItemsPreSet = Dictionaries.GetServiceItemsAvailableOnReservationTimelines(context.CurrentProperty.CurrentDate);
    }

    #endregion

    /// <summary>
    /// Предварительная установка коллекции ServiceItemsAvailableOnReservationTimelines
    /// </summary>
    public ICollectionView ServiceItemsPreSet { get; set; }

    public DictionaryRegistry Dictionaries { get { return _context.Dictionaries; } }

    /// <summary>
    /// Коллекция допустимых услуг, с учетом остатков на диапазоне дат
    /// </summary>    
    [AffectedByProperties(new[] { nameof(SelectedServiceGroup), nameof(Query) })]
    public ICollectionView ServiceItemsAvailableOnReservationTimelines
    {
      get
      {
        if (_serviceItemsAvailableOnReservationTimelines == null)
        {
          // Uses the property's current date while no start interval is chosen.
          if (ServiceItemsPreSet == null)
            ServiceItemsPreSet = Dictionaries.GetServiceItemsAvailableOnReservationTimelines(DateFrom?.DateFrom.Date ?? _context.CurrentProperty.CurrentDate);
          if (ServiceItemsPreSet == null)
            return null;
          _serviceItemsAvailableOnReservationTimelines = ServiceItemsPreSet;
          // With FilterSourceCollection on, the preset is replaced by a new view holding only
          // items the user may post on this folio. Otherwise the preset view itself receives the
          // filter.
          if (this.FilterSourceCollection)
            _serviceItemsAvailableOnReservationTimelines = FilterServices(_serviceItemsAvailableOnReservationTimelines.SourceCollection.Cast<ServiceItemVariantViewModel>());
          // The predicate reads the selected group and Query when the view evaluates it, not when
          // it is created.
          _serviceItemsAvailableOnReservationTimelines.Filter = CreateCollectionViewFilter();
        }
        return _serviceItemsAvailableOnReservationTimelines;
      }
    }

    /// <summary>
    /// Метод фильтрации услуг по текущей авторизованной базе, отделу сотрудника
    /// и позволенным типам папок
    /// </summary>
    /// <param name="servicesCollection">Коллекция услуг, которая будет отвалидирована</param>
    /// <returns></returns>
    private ICollectionView FilterServices(IEnumerable<ServiceItemVariantViewModel> servicesCollection)
    {
      var currentUser = Thread.CurrentPrincipal as TorvitroPrincipal;
      // Holders of the foreign-groups posting permission skip the department check.
      var allowAllDepartmentPosting = currentUser.CheckPermission(TorvitroPermission.Folio_AllowPostingForeignGroups) == PermissionEvaluationResult.Allowed;
      // The non-short-circuit & also runs the folio type check when the department check fails;
      // the result equals that of &&.
      var dataList = servicesCollection.Where(s =>
          (allowAllDepartmentPosting || VerifyDepartment(s.Model.ServiceItem)) &
          VerifyApplicableFolioTypes(s.Model.ServiceItem));

      // Source is the deferred Where query, so the checks run when the view enumerates it.
      var viewSource = new CollectionViewSource { Source = dataList };
      return viewSource.View;
    }

    /// <summary>
    /// Метод, создающий фильтр для данного узкого представления элементов коллекции
    /// </summary>
    /// <returns></returns>
    private Predicate<object> CreateCollectionViewFilter()
    {
      Predicate<object> filter = service =>
                                 {
                                   // Each item is cast to ServiceItemVariantViewModel, so the view
                                   // must hold only that type.
                                   var si = ((ServiceItemVariantViewModel)service).Model.ServiceItem;

                                   var isServiceGroupVerified = VerifyServiceGroup(si);
                                   var isServiceApplicableToQuery = FilterByQuery((ServiceItemVariantViewModel)service);

                                   return isServiceGroupVerified && isServiceApplicableToQuery;
                                 };
      return filter;
    }

    /// <summary>
    /// Метод, проверяющий, можно ли запостить данную услугу, с учетом доступа к группам других департаментов
    /// и департамента услуги
    /// </summary>
    /// <param name="serviceItem">Услуга</param>
    /// <returns></returns>
    private bool VerifyDepartment(ServiceItem serviceItem)
    {
      var currentUser = Thread.CurrentPrincipal as TorvitroPrincipal;

      // Requires at least one variant that is neither package-only nor deleted. An item with only
      // such variants fails whatever its department.
      if (serviceItem.ServiceVariants.Any(v => !v.IsPackageOnly && !v.DeletedDate.HasValue))
      {
        // The item's own department wins; without one, the department of its service group is
        // used. Example: DepartmentId null, group department 5, user department 5 gives true.
        if ((serviceItem.DepartmentId == null ? Dictionaries.ServiceGroup.Get(serviceItem.ServiceGroupId)?.Department?.Id : serviceItem.DepartmentId) == currentUser.UserProfile.DepartmentId)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Метод, проверяющий, можно ли запостить данную услугу, с учетом типа папки
    /// </summary>
    /// <param name="serviceItem">Услуга</param>
    /// <returns></returns>
    private bool VerifyApplicableFolioTypes(ServiceItem serviceItem)
    {
      var serviceGroup = Dictionaries.ServiceGroup.Get(serviceItem.ServiceGroupId);
      // A null ApplicableFolioTypes lets the group serve any folio type. Otherwise the owner's
      // folio type, as an int, must be listed.
      if (serviceGroup.ApplicableFolioTypes == null)
        return true;
      return serviceGroup.ApplicableFolioTypesArray.Contains((int)_owner.Folio.Type);
    }

    private bool VerifyServiceGroup(ServiceItem serviceItem)
    {
      // Reads the field, not the property, so an unset group means no filtering instead of
      // defaulting to the first group.
      if (_selectedServiceGroup == null)
        return true;
      return serviceItem.ServiceGroupId == _selectedServiceGroup.Id;
    }

    private bool FilterByQuery(ServiceItemVariantViewModel serviceItem)
    {
      // Empty or whitespace-only text turns the search off.
      if (string.IsNullOrEmpty(Query) || string.IsNullOrWhiteSpace(Query)) return true;

      // Matches if either the variant name or its service item name contains the text, ignoring
      // case. A null name counts as no match.
      return (serviceItem.Name?.Contains(Query, StringComparison.InvariantCultureIgnoreCase) ?? false) ||
             (serviceItem.ServiceItem.Name?.Contains(Query, StringComparison.InvariantCultureIgnoreCase) ?? false);
    }

    public IStayDateRangeInfo[] StayIntervals
    {
      get { return _stayIntervals; }
    }

    public IStayDateRangeInfo DateFrom
    {
      get { return _dateFrom; }
      set
      {
        if (_dateFrom == value) return;
        _dateFrom = value;

        // If the new start begins after the current end's start, the end moves to the first
        // interval starting on or after it. Example: intervals on days 1, 2 and 3 with the end on
        // day 2; choosing start day 3 moves the end to day 3.
        if (_dateFrom != null && _dateTo != null && _dateFrom.DateFrom > _dateTo.DateFrom)
        {
          _dateTo = _stayIntervals.FirstOrDefault(t => t.DateFrom >= _dateFrom.DateFrom);
        }

        // Clearing the preset makes the list getter reload items for the new start date.
        ServiceItemsPreSet = null;
        _serviceItemsAvailableOnReservationTimelines = null;

        // Schedules the delayed refresh so the request's range and the availability follow the new
        // start.
        ServiceItemOnChanged(this, EventArgs.Empty);

        OnPropertyChanged();
      }
    }

    [AffectedByProperties(nameof(DateFrom))]
    public IStayDateRangeInfo DateTo
    {
      get { return _dateTo; }
      set
      {
        if (_dateTo == value) return;
        _dateTo = value;

        // If the new end finishes before the start's end, the start moves to the last interval
        // ending on or before it. A null end makes the lifted comparison false. The field is set
        // directly, so no DateFrom change is raised and the list is not reloaded.
        if (_dateTo?.DateTo < _dateFrom?.DateTo)
        {
          _dateFrom = _stayIntervals.LastOrDefault(t => t.DateTo <= _dateTo.DateTo);
        }

        ServiceItemOnChanged(this, EventArgs.Empty);

        OnPropertyChanged();
      }
    }

    [ChildViewModel(CleaningType = ViewModelCleaningType.ManualOnly)]
    public AddServiceRequestViewModel ServiceItem
    {
      get
      {
        // Created on first read around Model and subscribed to Changed, so edits inside it trigger
        // the delayed refresh.
        if (_serviceItem == null)
        {
          _serviceItem = new AddServiceRequestViewModel(_context, Model);
          _serviceItem.Changed += ServiceItemOnChanged;
        }
        return _serviceItem;
      }
      set
      {
        if (_serviceItem == value) return;

        // The old child is unsubscribed; the new value is stored without a subscription.
        if (_serviceItem != null)
          _serviceItem.Changed -= ServiceItemOnChanged;

        _serviceItem = value;
      }
    }

    public ServiceItemVariantViewModel ServiceItemVariant
    {
      get { return ServiceItem?.ServiceItemVariant; }
      set
      {
        if (ServiceItem?.ServiceItemVariant == value) return;

        if (ServiceItem != null)
        {
          ServiceItem.ServiceItemVariant = value;
          // Clearing the overridden price keeps a manual price set for the previous variant from
          // carrying over.
          ServiceItem.OverridenUnitPrice = null;

          OnPropertyChanged();

          // Add is enabled only while a variant is selected.
          CmdAdd.RaiseCanExecuteChanged();
        }
      }
    }

    #region Commands

    public event EventHandler CmdClosedExecuted;

    public ICommand CmdClose
    {
      get { return _cmdClose ?? (_cmdClose = new NamedCommand("Close".Loc(), new DelegateCommand(CmdCloseExecute))); }
    }

    public NamedCommand CmdAdd
    {
      get
      {
        // Marked as the default command, of kind AddNew.
        return _cmdAdd ??
               (_cmdAdd =
                 new NamedCommand("Add new".Loc(), new DelegateCommand(CmdAddExecute, CmdAddCanExecute)).WithKind(CommandKind.AddNew)
                                                                                                         .WithDefaultFlag(true));
      }
    }

    public IEnumerable<ICommand> MainCommands
    {
      get { return _mainCommands ?? (_mainCommands = new ICommand[] { CmdAdd, CmdClose }); }
    }

    #endregion

    public bool Result { get; private set; }

    private void ServiceItemOnChanged()
    {
      if (Model != null)
      {
        // Copies the selected intervals into the request. An unset end leaves that side of the
        // range open.
        Model.DateRange = new OpenDateRange(_dateFrom?.DateFrom, _dateTo?.DateTo);
      }

      // The folio service recalculates the request, and UpdateModel replaces Model with the
      // returned one.
      _context.TaskManager.Execute(new Operation<AddServiceRequest>("Updating service".Loc(),
                                                                    _folioService.RefreshServiceItemAsync(new FolioServiceRequest<AddServiceRequest>(_context.CurrentProperty.Id, _owner, Model))), UpdateModel);

      //loading availability for on reservation timelines
      if (ServiceItem.ServiceItemVariant != null && DateFrom != null && DateTo != null)
      {
        // Reached only when a variant and both intervals are set. The range spans from the start
        // interval's beginning to the end interval's end.
        var op = new Operation<AvailabilityModel>("Updating availability".Loc(),
                                                  _availabilityService.GetAvailabilityForServicesAsync(
                                                    new ServiceAvailabilityRequest(_context.CurrentProperty.Id,
                                                                                   new DateRange(DateFrom.DateFrom,
                                                                                                 DateTo.DateTo),
                                                                                   ServiceItem.ServiceItemVariant
                                                                                              .ServiceItemId)));

        _context.TaskManager.Execute(op, AvailabilityLoaded);
      }
    }

    #region ServiceItemOnChanged
    
    /// <summary>
    /// The 0.3 second delay applied to every refresh requested by the date setters and the child's
    /// Changed event.
    /// </summary>
    private readonly Delayer _updateDelayer = new Delayer(TimeSpan.FromSeconds(0.3));

    private void ServiceItemOnChanged(object sender, EventArgs eventArgs)
    {
      _updateDelayer.Execute(ServiceItemOnChanged);
    }
    #endregion

    #region Availability

    public AvailabilityViewModel Availability
    {
      get { return _availability; }
      set
      {
        _availability = value;
        OnPropertyChanged();
      }
    }

    #endregion

    #region Query & groups

    /// <summary>
    /// Строка запроса
    /// </summary>
    [UiAspect]
    public string Query
    {
      get { return _query; }
      set
      {
        if (_query == value) return;
        _query = value;

        _serviceItemsAvailableOnReservationTimelines = null;

        OnPropertyChanged();
      }
    }

    /// <summary>
    /// Перечисление групп услуг
    /// </summary>
    public IEnumerable<ServiceGroupViewModel> ServiceGroups
    {
      get
      {
        if (_serviceGroups == null)
        {
          var availableServiceItems = ServiceItemsAvailableOnReservationTimelines;
          IEnumerable<ServiceGroupViewModel> serviceGroups = availableServiceItems == null
            ? null
            : availableServiceItems.SourceCollection?.Cast<ServiceItemVariantViewModel>()
                                   .Select(si => si.ServiceItem?.ServiceGroup)
                                   .Distinct();
          _serviceGroups = serviceGroups;
          // Resetting the selection lets the SelectedServiceGroup getter pick the first group on
          // its next read. _serviceGroups is only assigned here, so the groups come from the first
          // list built.
          SelectedServiceGroup = null;
          // Drops the list so it is rebuilt for the current selection.
          _serviceItemsAvailableOnReservationTimelines = null;
        }

        return _serviceGroups;
      }
    }

    public ServiceGroupViewModel SelectedServiceGroup
    {
      // When no group is set, reading this property selects the first one, and the list then
      // narrows to that group.
      get { return _selectedServiceGroup ?? (_selectedServiceGroup = ServiceGroups.FirstOrDefault()); }
      set
      {
        if (_selectedServiceGroup == value) return;
        _selectedServiceGroup = value;

        _serviceItemsAvailableOnReservationTimelines = null;

        OnPropertyChanged();

        this.CmdAdd.RaiseCanExecuteChanged();
      }
    }

    #endregion

    private void AvailabilityLoaded(AvailabilityModel model)
    {
      // Only the first availability row is kept.
      model.Rows = new[] { model.Rows.FirstOrDefault() };
      // Back-dated variants use DateInterval.To, all others DateInterval.From. The end interval's
      // time of day is passed along with the range.
      var dateInterval = ServiceItem.ServiceItemVariant.PostingSchema == ServiceItemVariantPostingSchema.BackDated ? DateInterval.To : DateInterval.From;
      var discreteModel = new DiscreteAvailabilityModel(model, model.Range, dateInterval, DateTo.DateTo.TimeOfDay);
      // The request's quantity is passed to the availability view model.
      Availability = new AvailabilityViewModel(_context, discreteModel, ServiceItem.Quantity);
    }

    #region Commands

    private bool CmdAddCanExecute()
    {
      return ServiceItem?.ServiceItemVariant != null;
    }

    private void CmdAddExecute()
    {
      OnAdded();
    }

    private void CmdCloseExecute()
    {
      Result = false;
      CmdClosedExecuted?.Invoke(this, new EventArgs());
    }

    #endregion

    private void OnAdded()
    {
      // Close runs first, so CmdClosedExecuted fires while Result is still false; Result becomes
      // true only afterwards.
      CmdCloseExecute();
      Result = true;
    }

    public void SetSelectedItem(IStayDateRangeInfo selectedItem)
    {
      // Sets both ends to one interval through the fields, so the setters' snapping, list reset
      // and refresh do not run. Reading ServiceItem creates the child on first use.
      if (ServiceItem != null)
        _dateFrom = _dateTo = selectedItem;
    }

    /// <summary>
    /// Commands that will be displayed in the secondary commands area.
    /// </summary>
    [UiAspect]
    public ObservableCollection<Control> SecondaryCommands
    {
      get { return _secondaryCommands; }
      set
      {
        if (_secondaryCommands == value) return;
        _secondaryCommands = value;
        OnPropertyChanged();
      }
    }
  }
}
