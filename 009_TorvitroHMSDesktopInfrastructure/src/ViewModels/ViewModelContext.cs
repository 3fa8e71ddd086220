/*
 * Bundles the shared services a view model needs: dictionaries, security context, event
 * aggregation, regions, notifications, dialogs, service clients and the Unity container. All of
 * them are passed to the constructor and exposed read-only. It also derives the current property
 * and workstation from them. It offers one exception handler that turns WCF faults and lost
 * connections into user notifications and reports whether the error counts as handled.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Common.Logging;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
    using Torvitro.HMS.Desktop.Infrastructure.Security;

    using Unity;

    using Prism.Events;
    using Prism.Regions;

    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Mvvm.Dialogs;
    using Quirco.Common.Mvvm.Notifications;
    using Quirco.Common.Prism.Navigation.Links;
    using Quirco.SimpleLocalizer;

    using SharpWcf.Configuration;

    /// <summary>
    /// Контекст модели
    /// </summary>
    public class ViewModelContext
    {
        /// <summary>
        /// A public field used to resolve extensions; the other services are properties set once in
        /// the constructor.
        /// </summary>
        public readonly IUnityContainer Container;
        private CurrentWorkstation _currentWorkstation;

        public ClientsConfiguration ClientsConfiguration { get; }

        public IFileStorageServiceAsync FileStorageService { get; }

        /// <summary>
        /// Not cached: the dictionary lookup runs on every read with the security context's current
        /// property id, so it follows any change of that id.
        /// </summary>
        public PropertyViewModel CurrentProperty => Dictionaries.Property.Get(SecurityContext.CurrentPropertyId);

        /// <summary>
        /// Created on first read with this context and reused afterwards.
        /// </summary>
        public CurrentWorkstation CurrentWorkstation => _currentWorkstation ?? (_currentWorkstation = new CurrentWorkstation(this));

        public DictionaryRegistry Dictionaries { get; }
        
        /// <summary>
        /// Менеджер задач
        /// </summary>
        public ITaskManager TaskManager { get; }

        /// <summary>
        /// Глобальные настройки
        /// </summary>
        public IClientSecurityContext SecurityContext { get; }

        /// <summary>
        /// Агрегатор событий
        /// </summary>
        public IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Менеджер регионов
        /// </summary>
        public IRegionManager RegionManager { get; }

        /// <summary>
        /// Менеджер сообщений
        /// </summary>
        public NotificationsManager NotificationsManager { get; }

        /// <summary>
        /// Сервис предоставляющий функционал работы с модальными окнами
        /// </summary>
        public IModalDialogService ModalDialogService { get; }

        /// <summary>
        /// Менеджер обработки ссылок
        /// </summary>
        public IHyperlinkManager HyperlinkManager { get; }

        /// <summary>
        /// Сервис доступа к инфраструктурным функциям
        /// </summary>
        public IInfrastructureServiceAsync InfrastructureServiceAsync { get; }

        public GuestRegistrationResponsiblePersonSource ResponsiblePersonSource { get; }

        /// <summary>
        /// Единая обработка исключений
        /// </summary>
        /// <param name="ex">Исключение</param>
        public bool ExceptionHandler(System.Exception ex)
        {
            // Unknown exceptions are shown by default.
            return ExceptionHandler(ex, true);
        }

        /// <summary>
        /// Единая обработка исключений
        /// </summary>
        /// <param name="ex">Исключение</param>
		/// <param name="showWhenUnknown">Flag - show exception when it's not WCF-fault</param>
        public bool ExceptionHandler(System.Exception ex, bool showWhenUnknown)
        {
            // Order matters here. Both generic fault types derive from FaultException, so they are
            // tested before the plain FaultException branch, which would otherwise catch them. A
            // known fault is logged only at Info level, its own title and message are shown, and
            // it counts as handled.
            var knownFault = ex as FaultException<KnownFault>;
            if (knownFault != null)
            {
                Log.Info(ex);
                NotificationsManager.Show(NotificationLevel.Warn, knownFault.Detail.Title, knownFault.Detail.Message);
                return true;
            }

            // For server-side exception details, a generic title is shown with the message and
            // stack trace from the detail, and the error counts as handled.
            var unknownFault = ex as FaultException<ExceptionDetail>;
            if (unknownFault != null)
            {
                Log.Warn(ex);
                NotificationsManager.Show(NotificationLevel.Warn, SimpleLocalizerMixin.Loc("UnexpectedException"), unknownFault.Detail.Message, unknownFault.Detail.StackTrace);
                return true;
            }

            // A lost connection is not a FaultException, so it gets its own branch with a fixed
            // message and counts as handled.
            if (ex is EndpointNotFoundException)
            {
                Log.Warn(ex);
                NotificationsManager.Show(NotificationLevel.Warn, SimpleLocalizerMixin.Loc("No connection"), SimpleLocalizerMixin.Loc("The connection to server was interrupted. Try again later or contact your IT-administrator"));
                return true;
            }

            // Any other fault is shown with its message but reported as not handled, so the caller
            // still decides what to do.
            var genericFault = ex as FaultException;
            if (genericFault != null)
            {
                Log.Warn(ex);
                NotificationsManager.Show(NotificationLevel.Warn, genericFault.Message);
                return false;
            }

            // Every remaining exception is logged as an error. showWhenUnknown only controls
            // whether it is also shown; the result is false either way.
            Log.Error(ex);
            if (showWhenUnknown)
            {
                NotificationsManager.Show(NotificationLevel.Warn, SimpleLocalizerMixin.Loc("UnexpectedException"), ex.Message, ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Raised only through OnError; ExceptionHandler does not raise it.
        /// </summary>
        public event System.EventHandler<ExceptionEventArgs> Error;

        public ViewModelContext(DictionaryRegistry dictionaries,
            ITaskManager taskManager, 
            IClientSecurityContext securityContext, 
            IEventAggregator eventAggregator, 
            IRegionManager regionManager, 
            NotificationsManager notificationsManager, 
            IModalDialogService modalDialogService, 
            IHyperlinkManager hyperlinkManager, 
            ClientsConfiguration clientsConfiguration, 
            IFileStorageServiceAsync fileStorageService, 
            IUnityContainer container, 
            IInfrastructureServiceAsync infrastructureServiceAsync,
            GuestRegistrationResponsiblePersonSource responsiblePersonSource)
        {
            Container = container;
            Dictionaries = dictionaries;
            TaskManager = taskManager;
            SecurityContext = securityContext;
            EventAggregator = eventAggregator;
            RegionManager = regionManager;
            NotificationsManager = notificationsManager;
            ModalDialogService = modalDialogService;
            HyperlinkManager = hyperlinkManager;
            ClientsConfiguration = clientsConfiguration;
            FileStorageService = fileStorageService;
            InfrastructureServiceAsync = infrastructureServiceAsync;
            ResponsiblePersonSource = responsiblePersonSource;
        }

        protected virtual void OnError(System.Exception e)
        {
            Error?.Invoke(this, new ExceptionEventArgs(e));
        }

        /// <summary>
        /// Returns whatever Unity's ResolveAll gives for T, so implementations are added by
        /// registering them in the container.
        /// </summary>
        public IEnumerable<T> GetExtensionsOfType<T>()
        {
            return Container.ResolveAll<T>();
        }

        public class ExceptionEventArgs : System.EventArgs
        {
            public System.Exception Exception { get; private set; }

            public ExceptionEventArgs(System.Exception exception)
            {
                Exception = exception;
            }
        }

        /// <summary>
        /// One logger shared by all instances and by subclasses.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger<ViewModelContext>();
    }
}
