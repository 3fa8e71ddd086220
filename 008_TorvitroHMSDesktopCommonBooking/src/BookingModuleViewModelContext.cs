/*
 * Bundles the dependencies that booking-module view models need into one constructor-injected
 * object. Shared infrastructure such as dictionaries, task, security, navigation, dialog and
 * configuration services goes to the ViewModelContext base. The booking-related async services,
 * report factory, payment processor factory and configuration provider are kept in readonly fields
 * and exposed through get-only properties. View models can then take this single context instead
 * of two dozen separate parameters. It also implements INotifyPropertyChanged through a protected
 * raiser that derived classes can call.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.Configuration;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Annotations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.Reporting;
using SharpWcf.Configuration;
using Unity;

namespace Torvitro.HMS.Desktop.Common.Booking
{
  public class BookingModuleViewModelContext : ViewModelContext, INotifyPropertyChanged
  {
    /// <summary>
    /// Every parameter is resolved by whoever constructs the context. Only the base-call arguments
    /// reach ViewModelContext, so clientsConfiguration, container and responsiblePersonSource are
    /// not kept by this class at all.
    /// </summary>
    public BookingModuleViewModelContext(
      IInfrastructureServiceAsync infrastructureService,
      IClientServiceAsync clientService,
      IGroupBookingServiceAsync groupBookingService,
      IBookingServiceAsync bookingService,
      IAvailabilityServiceAsync availabilityService,
      IFolioServiceAsync folioService,
      IClientContext clientContext,
      DictionaryRegistry dictionaries
      , ITaskManager taskManager
      , IClientSecurityContext securityContext
      , IEventAggregator eventAggregator
      , IRegionManager regionManager
      , NotificationsManager notificationsManager
      , IModalDialogService modalDialogService
      , IHyperlinkManager hyperlinkManager
      , IPropertyServiceAsync propertyService
      , IReportFactory reportFactory
      , IChannelServiceAsync channelService
      , ITorvitroConfigurationProvider configurationProvider
      , PaymentProcessorFactory paymentProcessorFactory
      , ILoyaltyServiceAsync loyaltyService
      , IFileStorageServiceAsync fileStorageService
      , ClientsConfiguration clientsConfiguration
      , IUnityContainer container
      , IOnlineAcquiringServiceAsync onlineAcquiringServiceAsync
      , GuestRegistrationResponsiblePersonSource responsiblePersonSource)
      : base(dictionaries, taskManager, securityContext, eventAggregator, regionManager, notificationsManager,
        modalDialogService, hyperlinkManager, clientsConfiguration, fileStorageService, container, infrastructureService, responsiblePersonSource)
    {
      // There are no null checks, so a null argument is stored as is and only fails when a view
      // model later calls the matching property's members.
      _infrastructureService = infrastructureService;
      _clientService = clientService;
      _groupBookingService = groupBookingService;
      _bookingService = bookingService;
      _folioService = folioService;
      _availabilityService = availabilityService;
      _clientContext = clientContext;
      _propertyService = propertyService;
      _reportFactory = reportFactory;
      _channelService = channelService;
      _configurationProvider = configurationProvider;
      _paymentProcessorFactory = paymentProcessorFactory;
      _loyaltyService = loyaltyService;
      // fileStorageService and infrastructureService also go to the base constructor. They are
      // stored again here so the typed properties below can return them.
      _fileStorageService = fileStorageService;
      _onlineAcquiringServiceAsync = onlineAcquiringServiceAsync;
    }

    /// <summary>
    /// Each getter returns the field set in the constructor. Because the fields are readonly, every
    /// view model sharing this context sees the same service instances for its whole lifetime.
    /// </summary>
    public ITorvitroConfigurationProvider ConfigurationProvider { get { return _configurationProvider; } }
    public IReportFactory ReportFactory { get { return _reportFactory; } }
    public IInfrastructureServiceAsync InfrastructureService { get { return _infrastructureService; } }
    public IClientServiceAsync ClientService { get { return _clientService; } }
    public IChannelServiceAsync ChannelService { get { return _channelService; } }
    public IBookingServiceAsync BookingService { get { return _bookingService; } }
    public IPropertyServiceAsync PropertyService { get { return _propertyService; } }
    public IGroupBookingServiceAsync GroupBookingService { get { return _groupBookingService; } }    
    public IAvailabilityServiceAsync AvailabilityService { get { return _availabilityService; } }
    public IFolioServiceAsync FolioService { get { return _folioService; } }
    public IClientContext ClientContext { get { return _clientContext; } }
    public PaymentProcessorFactory PaymentProcessorFactory { get { return _paymentProcessorFactory; } }
    public ILoyaltyServiceAsync LoyaltyService { get { return _loyaltyService; } }
    public IFileStorageServiceAsync FileStorageService { get { return _fileStorageService; } }
    /// <summary>
    /// The field keeps the Async suffix of its parameter while the property drops it. Rename both
    /// together if either changes.
    /// </summary>
    public IOnlineAcquiringServiceAsync OnlineAcquiringService { get { return _onlineAcquiringServiceAsync; } }

    /// <summary>
    /// All fields are readonly and assigned once in the constructor. Adding a service means adding
    /// a parameter, an assignment here and a matching property.
    /// </summary>
    private readonly IAvailabilityServiceAsync _availabilityService;
    private readonly IBookingServiceAsync _bookingService;
    private readonly IClientContext _clientContext;
    private readonly IPropertyServiceAsync _propertyService;
    private readonly IClientServiceAsync _clientService;
    private readonly IGroupBookingServiceAsync _groupBookingService;
    private readonly IInfrastructureServiceAsync _infrastructureService;
    private readonly IFolioServiceAsync _folioService;
    private readonly IReportFactory _reportFactory;
    private readonly IChannelServiceAsync _channelService;
    private readonly ITorvitroConfigurationProvider _configurationProvider;
    private readonly PaymentProcessorFactory _paymentProcessorFactory;
    private readonly ILoyaltyServiceAsync _loyaltyService;
    private readonly IFileStorageServiceAsync _fileStorageService;
    private readonly IOnlineAcquiringServiceAsync _onlineAcquiringServiceAsync;

    /// <summary>
    /// Raised only through OnPropertyChanged. Nothing in this class calls it, so notifications come
    /// only from derived classes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// CallerMemberName fills propertyName with the calling property's name when it is omitted. The
    /// null-conditional invoke makes raising with no subscribers a no-op.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }
}
