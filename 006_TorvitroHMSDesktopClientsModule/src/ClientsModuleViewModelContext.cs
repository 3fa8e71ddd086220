/*
 * Bundles the services the Clients views need on top of the shared ViewModelContext. The base
 * receives the common infrastructure. This class keeps the client, folio, channel, loyalty,
 * availability and infrastructure services plus the configuration provider and the report and
 * payment factories, and exposes each through a read-only property. It can be built by the
 * container from separate dependencies, or from an existing ViewModelContext whose shared parts
 * are reused while the services are supplied anew.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Configuration;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Unity;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.Reporting;
using SharpWcf.Configuration;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    public class ClientsModuleViewModelContext : ViewModelContext
    {
        /// <summary>
        /// Readonly fields, set once by the injection constructor; the shared infrastructure lives
        /// in the base class.
        /// </summary>
        private readonly IChannelServiceAsync _channelService;
        private readonly IClientServiceAsync _clientService;
        private readonly ITorvitroConfigurationProvider _configurationProvider;
        private readonly IFolioServiceAsync _folioService;
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private readonly PaymentProcessorFactory _paymentProcessorFactory;
        private readonly IReportFactory _reportFactory;
        private readonly ILoyaltyServiceAsync _loyaltyService;
        private readonly IAvailabilityServiceAsync _availabilityService;

        /// <summary>
        /// Marks the constructor Unity must use, since there are two public constructors. The
        /// infrastructure service goes both to the base and to this class, while file storage,
        /// clients configuration, the container and the responsible person source go only to the
        /// base.
        /// </summary>
        [InjectionConstructor]
        public ClientsModuleViewModelContext(DictionaryRegistry dictionaries, ITaskManager taskManager, IClientSecurityContext securityContext, IEventAggregator eventAggregator, IRegionManager regionManager, NotificationsManager notificationsManager, IModalDialogService modalDialogService, IHyperlinkManager hyperlinkManager, IClientServiceAsync clientService, IFolioServiceAsync folioService, IInfrastructureServiceAsync infrastructureService, IChannelServiceAsync channelService, ITorvitroConfigurationProvider configurationProvider, IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory, ILoyaltyServiceAsync loyaltyService, IFileStorageServiceAsync fileStorageService, IAvailabilityServiceAsync availabilityService, ClientsConfiguration clientsConfiguration, IUnityContainer container, GuestRegistrationResponsiblePersonSource responsiblePersonSource)
            : base(dictionaries, taskManager, securityContext, eventAggregator, regionManager, notificationsManager, modalDialogService, hyperlinkManager, clientsConfiguration, fileStorageService, container, infrastructureService, responsiblePersonSource)
        {
            _clientService = clientService;
            _folioService = folioService;
            // Also handed to the base constructor; this copy backs the InfrastructureService
            // property.
            _infrastructureService = infrastructureService;
            _channelService = channelService;
            _configurationProvider = configurationProvider;
            _reportFactory = reportFactory;
            _paymentProcessorFactory = paymentProcessorFactory;
            _loyaltyService = loyaltyService;
            _availabilityService = availabilityService;
        }

        /// <summary>
        /// Reads the dictionaries, task manager, security context, event aggregator, region
        /// manager, notifications manager, dialog service and hyperlink manager from the given
        /// context and forwards everything to the injection constructor. A null context throws
        /// NullReferenceException before any field is set.
        /// </summary>
        public ClientsModuleViewModelContext(ViewModelContext context, IClientServiceAsync clientService, IFolioServiceAsync folioService, IInfrastructureServiceAsync infrastructureService, IChannelServiceAsync channelService, ITorvitroConfigurationProvider configurationProvider, IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory, ILoyaltyServiceAsync loyaltyService, IFileStorageServiceAsync fileStorageService, IAvailabilityServiceAsync availabilityService, ClientsConfiguration clientsConfiguration, IUnityContainer container, GuestRegistrationResponsiblePersonSource responsiblePersonSource)
            : this(context.Dictionaries, context.TaskManager, context.SecurityContext, context.EventAggregator, context.RegionManager, context.NotificationsManager, context.ModalDialogService, context.HyperlinkManager, clientService, folioService, infrastructureService, channelService, configurationProvider, reportFactory, paymentProcessorFactory, loyaltyService, fileStorageService, availabilityService, clientsConfiguration, container, responsiblePersonSource)
        {
        }

        #region Services and configuration

        /// <summary>
        /// The getters return the instances fixed at construction, and because the backing fields
        /// are readonly, none of them can be replaced afterwards.
        /// </summary>
        public IClientServiceAsync ClientService
        {
            get { return _clientService; }
        }

        public IFolioServiceAsync FolioService
        {
            get { return _folioService; }
        }

        public IInfrastructureServiceAsync InfrastructureService
        {
            get { return _infrastructureService; }
        }

        public IChannelServiceAsync ChannelService
        {
            get { return _channelService; }
        }

        public ITorvitroConfigurationProvider ConfigurationProvider
        {
            get { return _configurationProvider; }
        }

        public IReportFactory ReportFactory
        {
            get { return _reportFactory; }
        }

        public PaymentProcessorFactory PaymentProcessorFactory
        {
            get { return _paymentProcessorFactory; }
        }

        public ILoyaltyServiceAsync LoyaltyService
        {
            get { return _loyaltyService; }
        }

        public IAvailabilityServiceAsync AvailabilityService
        {
            get { return _availabilityService; }
        }

        #endregion
    }
}
