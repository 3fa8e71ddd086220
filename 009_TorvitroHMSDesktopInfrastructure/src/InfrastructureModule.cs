/*
 * Sets up the desktop shell as a Prism module and then drives the session through events received
 * from the event aggregator. Initialize registers shared services, named views and region views,
 * merges XAML resources, puts the auto-updater in the main content region and shows any messages
 * passed on the command line. A new login stores the principal, subscribes to server notifications
 * and creates the dictionary registry. When dictionaries report that they are initialized, the
 * module asks the server which client modules to load and then loads them from the catalog and
 * from folders. The two flags _isLogged and _isLocked decide how lock, login and closing events
 * are handled.
 */
using Common.Logging;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.HiLevelLog;
using Torvitro.HMS.Desktop.Infrastructure.Login;
using Torvitro.HMS.Desktop.Infrastructure.Modules;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Views;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Events;
using Microsoft.Extensions.Configuration;
using CommonServiceLocator;
using Unity;
using ConfigurationManager = Quirco.Common.Infrastructure.Configuration.ConfigurationManager;
using ModuleInfo = Prism.Modularity.ModuleInfo;
using Unity.Injection;
using Unity.Lifetime;
using Prism.Events;
using Prism.Modularity;
using Prism.Regions;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Launcher;
using Quirco.Common.Launcher.Events;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Modules;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.WPF.ModalDialog;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Application;
using ViewModelContext = Torvitro.HMS.Desktop.Infrastructure.ViewModels.ViewModelContext;


namespace Torvitro.HMS.Desktop.Infrastructure;

[Module(ModuleName = "Infrastructure")]
public class InfrastructureModule : IModule
{
	private readonly IClientSecurityContext _clientSecurityContext;

	private readonly INotificationServiceAsync _notificationService;

	private readonly NotificationsManager _notificationsManager;

	private readonly IUnityContainer _container;

	private readonly ISubscriptionManager _subscriptionManager;

	private readonly IRegionManager _regionManager;

	private readonly IRegionViewRegistry _regionViewRegistry;

	private readonly IModuleCatalog _moduleCatalog;

	private readonly IModuleManager _moduleManager;

	private readonly IEventAggregator _eventAggregator;

	/// <summary>
	/// Set to true once an authenticated principal logs in. Lock requests and closing cleanup are
	/// ignored until then.
	/// </summary>
	private bool _isLogged;

	/// <summary>
	/// True while LockView is registered in LockRegion. The next LoggedInEvent only removes that
	/// view and does not repeat the login setup.
	/// </summary>
	private bool _isLocked;

	private readonly IInfrastructureServiceAsync _infrastructureService;

	private readonly ITaskManager _taskManager;

	protected static ILog Log = LogManager.GetLogger<InfrastructureModule>();

    public InfrastructureModule(IRegionViewRegistry regionViewRegistry, IModuleCatalog moduleCatalog, IModuleManager moduleManager, IUnityContainer container, ISubscriptionManager subscriptionManager, IEventAggregator eventAggregator, IRegionManager regionManager, IClientSecurityContext securityContext, INotificationServiceAsync notificationService, NotificationsManager notificationsManager, IInfrastructureServiceAsync infrastructureService, ITaskManager taskManager)
    {
        _regionViewRegistry = regionViewRegistry;
        _moduleCatalog = moduleCatalog;
        _moduleManager = moduleManager;
        _container = container;
        _subscriptionManager = subscriptionManager;
        _regionManager = regionManager;
        _clientSecurityContext = securityContext;
        _notificationService = notificationService;
        _notificationsManager = notificationsManager;
        _eventAggregator = eventAggregator;
        _infrastructureService = infrastructureService;
        _taskManager = taskManager;
        // Passing true keeps strong references to these handlers. The subscriptions below that
        // omit it use Prism's default weak reference.
        eventAggregator.GetEvent<LoggedInEvent>().Subscribe(OnUserLoggedIn, true);
        eventAggregator.GetEvent<LockApplicationEvent>().Subscribe(OnApplicationLocked, true);
        eventAggregator.GetEvent<LogoutEvent>().Subscribe(OnUserLogout, true);
        ((PubSubEvent<TextMessageEvent>)eventAggregator.GetEvent<ServerEvent<TextMessageEvent>>()).Subscribe((Action<TextMessageEvent>)OnMessageReceived, true);
        eventAggregator.GetEvent<DictionariesInitialized>().Subscribe((object obj) => OnDictionariesInitialized(obj));
           ((PubSubEvent<ApplicationClosingEventPayload>)eventAggregator.GetEvent<ApplicationClosingEvent>()).Subscribe((Action<ApplicationClosingEventPayload>)OnApplicationClosingEvent);
        ((PubSubEvent<string>)eventAggregator.GetEvent<ApplicationUpdatedEvent>()).Subscribe((Action<string>)OnApplicationUpdated, ThreadOption.UIThread);
    }

	/// <summary>
	/// Repeated lock events are ignored, and so is a lock before anyone has logged in. Only the
	/// first lock in a session registers the lock view.
	/// </summary>
	private void OnApplicationLocked()
	{
		if (!_isLocked && _isLogged)
		{
			_isLocked = true;
			_regionViewRegistry.RegisterViewWithRegion("LockRegion", typeof(LockView));
		}
	}

	/// <summary>
	/// The optional update message is shown first. The main content is then always replaced with
	/// the login view.
	/// </summary>
	private void OnApplicationUpdated(string message)
	{
		if (message != null)
		{
			_notificationsManager.Show(NotificationLevel.Info, SimpleLocalizerMixin.Loc("System update"), message, null, false);
		}

		ShowLoginScreen();
	}

	/// <summary>
	/// A message with an empty or null recipient goes to everyone. Otherwise it is shown only when
	/// the recipient name equals the current principal's identity name. For example, with recipient
	/// "" every user sees it. This relies on CurrentPrincipal being a QuircoPrincipal.
	/// </summary>
	private void OnMessageReceived(TextMessageEvent message)
	{
		if (message != null && (string.IsNullOrEmpty(message.RecipientUserName) || ((QuircoPrincipal)_clientSecurityContext.CurrentPrincipal).Identity.Name == message.RecipientUserName))
		{
			Notification notification = new(_notificationsManager, MapLevel(message.Level), $"{SimpleLocalizerMixin.Loc("Message from")} {message.Author} ({message.Date})", message.Message, true);
			notification.Show();
		}
	}

	/// <summary>
	/// Warning and Error keep their level. Any other value, including Info, is shown as Info.
	/// </summary>
	private NotificationLevel MapLevel(TextMessageLevel messageLevel)
	{
		return messageLevel switch
		{
			TextMessageLevel.Warning => NotificationLevel.Warning,
			TextMessageLevel.Error => NotificationLevel.Error,
			_ => NotificationLevel.Info,
		};
	}

	private void OnDictionariesInitialized(object obj)
	{
		// The list of client module names is fetched through the task manager, and a successful
		// result goes to ClientModulesInfoLoaded. The delegate passed third calls LoadModules with
		// null, so loading still runs without server-supplied names; it returns false.
		_taskManager.Execute(new Operation<string[]>("Загрузка информации о дополнительных модулях", _infrastructureService.GetClientModulesToLoadAsync(), true), ClientModulesInfoLoaded, delegate
		{
			LoadModules(null);
			return false;
		});
	}

	private void ClientModulesInfoLoaded(string[] clientModules)
	{
		LoadModules(clientModules);
	}

	/// <summary>
	/// Named registrations under object let views and view models be resolved by name string. Each
	/// region registration adds its view when the region is created.
	/// </summary>
	public void Initialize()
	{
		_container.RegisterType<IFiscalDeviceFactory, UnityFiscalDeviceFactory>(new ContainerControlledLifetimeManager(), new InjectionMember[0]);
		_container.RegisterType<object, MainModuleView>("MainModuleView", new InjectionMember[0]);
		_container.RegisterType<object, AutoUpdaterViewModel>("AutoUpdaterViewModel", new InjectionMember[0]);
		_container.RegisterType<object, AuditStatusViewModel>("AuditStatusViewModel", new InjectionMember[0]);
		_container.RegisterType<object, StickedMessageView>("StickedMessageView", new InjectionMember[0]);
		_container.RegisterType<object, PropertyDateView>("PropertyDateView", new InjectionMember[0]);
		_container.RegisterType<object, ModuleNavigationOverview>("ModuleNavigationOverview", new InjectionMember[0]);
		_container.RegisterType<object, HelpView>("HelpView", new InjectionMember[0]);
		_container.RegisterType<object, CreateTicketView>("CreateTicketView", new InjectionMember[0]);
		// Maps the enumerable to an array so that Unity resolves every named IHyperlinkHandler
		// registration.
		_container.RegisterType<IEnumerable<IHyperlinkHandler>, IHyperlinkHandler[]>(new InjectionMember[0]);
		_regionViewRegistry.RegisterViewWithRegion("BusyIndicatorRegion", typeof(BusyIndicatorView));
		_regionViewRegistry.RegisterViewWithRegion("BusyBlockingIndicatorRegion", typeof(BusyBlockingIndicatorView));
		// StatusBusyIndicatorView is registered in two regions, so each region gets its own
		// instance.
		_regionViewRegistry.RegisterViewWithRegion("StatusBarRegion", typeof(StatusBusyIndicatorView));
		_regionViewRegistry.RegisterViewWithRegion("DialogProgressRegion", typeof(StatusBusyIndicatorView));
		_regionViewRegistry.RegisterViewWithRegion("ModalDialogRegion", typeof(MultiModalDialogView));
		// The BoxMode setting defaults to false, which selects the regular logo.
		_regionViewRegistry.RegisterViewWithRegion("LogoViewRegion", ConfigurationManager.Get("BoxMode", false) ? typeof(TorvitroTheBoxLogo) : typeof(TorvitroLogo));
		// Merging these dictionaries into application resources makes their styles and templates
		// available to every view created after this point.
		Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
		{
			Source = new Uri("/Torvitro.HMS.Desktop.Infrastructure;component/Dialogs.xaml", UriKind.RelativeOrAbsolute)
		});
		Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
		{
			Source = new Uri("/Torvitro.HMS.Desktop.Infrastructure;component/Shared.xaml", UriKind.RelativeOrAbsolute)
		});
		// StatusBarRegion gets several views, added in registration order: busy indicator, sticked
		// message, help and ticket creation.
		_regionViewRegistry.RegisterViewWithRegion("StatusBarRegion", typeof(StickedMessageView));

		_container.RegisterType<object, InfrastructureModuleView>("InfrastructureModuleView", new InjectionMember[0]);
		_regionViewRegistry.RegisterViewWithRegion("StatusBarRegion", typeof(HelpView));
		_regionViewRegistry.RegisterViewWithRegion("StatusBarRegion", typeof(CreateTicketView));
		// The auto-updater view occupies the main content region until ClearMainRegion or
		// ShowLoginScreen removes it.
		ShowAutoUpdateScreen();
		ShowMessageFromCommandArgs();
	}

	/// <summary>
	/// Each argument that starts with the prefix becomes an info notification with the prefix
	/// removed. For example, "--message:Hello" shows "Hello".
	/// </summary>
	private void ShowMessageFromCommandArgs()
	{
		List<string> list = Environment.GetCommandLineArgs().Where((string arg) => arg.StartsWith("--message:")).ToList();
		if (!list.Any())
		{
			return;
		}

		foreach (string item in list)
		{
			_notificationsManager.Show(NotificationLevel.Info, SimpleLocalizerMixin.Loc("Notification"), item.Substring("--message:".Length), null, false);
		}
	}

	private void ShowAutoUpdateScreen()
	{
		_regionViewRegistry.RegisterViewWithRegion(RegionNames.MainContentRegion, typeof(AutoUpdaterView));
	}

	/// <summary>
	/// Server tracking is stopped before the process restarts, so the new instance starts with a
	/// fresh session.
	/// </summary>
	private void OnUserLogout(string login)
	{
		_subscriptionManager.StopTrackServer();
		System.Windows.Forms.Application.Restart();
		System.Windows.Forms.Application.Exit();
	}

	/// <summary>
	/// There are two paths. While locked, the event only removes the lock view and clears the flag,
	/// and the stored principal stays unchanged. Otherwise an unauthenticated principal is ignored.
	/// An authenticated one is stored, the main content is cleared and the session is marked
	/// logged. Only a payload with NewLogin set runs the one-time setup that follows.
	/// </summary>
	private void OnUserLoggedIn(LoggedInEventPayload obj)
	{
		if (_isLocked)
		{
			// This indexer expects LockRegion to exist already, because OnApplicationLocked
			// registered a view in it.
			IRegion region = _regionManager.Regions["LockRegion"];
			object lockView = region.ActiveViews.FirstOrDefault();
			if (lockView != null)
			{
				region.Remove(lockView);
			}

			_isLocked = false;
		}
		else
		{
			if (!((QuircoPrincipal)obj.Principal).Identity.IsAuthenticated)
			{
				return;
			}

			_clientSecurityContext.CurrentPrincipal = obj.Principal;
			ClearMainRegion();
			_isLogged = true;
			if (!obj.NewLogin)
			{
				return;
			}

			// The server is asked for these events by type full name. TextMessageEvent items reach
			// OnMessageReceived through the ServerEvent subscription in the constructor.
			_notificationService.Subscribe(typeof(TextMessageEvent).FullName, typeof(MassReservationsCreatedEvent).FullName);
			// The resolved instance is discarded. The call is made for the effect of building it
			// in the container.
			_container.Resolve<DictionaryRegistry>();
			_regionManager.RegisterViewWithRegion("BottomRightRegion", typeof(AuditStatusView));
			_subscriptionManager.StartTrackServer();
			Log.Info("Initializing recognition engine...");
			// The property is read only for its side effect, which is why the value is discarded.
			_ = _container.Resolve<ViewModelContext>().CurrentWorkstation.RecognitionDevice;
			// The HiLevelLog view is added to each of these detail regions only for users who hold
			// the view permission.
			if (SecurityContextExtension.IsPermissionAllowed(TorvitroPermission.HiLeveLog_View, null))
			{
				_container.RegisterType<object, HiLevelLogView>("HiLevelLogView", new InjectionMember[0]);
				_regionManager.RegisterViewWithRegion("BookingView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("GroupBookingView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("GuestProfileView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("CompanyProfileView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("ExternalChannelView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("TaskView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("RoomDetailsReadOnlyView", typeof(HiLevelLogView));
				_regionManager.RegisterViewWithRegion("UserView", typeof(HiLevelLogView));
			}
		}
    }

    /// <summary>
    /// Queued at the end of LoadModules, so hyperlink handlers registered by loaded modules are
    /// available when this runs.
    /// </summary>
    private void ExecuteNavigationIfNeeded()
	{
		string[] commandLineArgs = Environment.GetCommandLineArgs();
		// Only the first real argument is checked. It must be an absolute URI with the Torvitro
		// scheme, compared without regard to case.
		if (commandLineArgs.Length > 1 && Uri.TryCreate(commandLineArgs[1], UriKind.Absolute, out var result) && result.Scheme.Equals(HyperlinkUri.cTorvitroUriScheme, StringComparison.InvariantCultureIgnoreCase))
		{
			HyperlinkUri uri = new HyperlinkUri(commandLineArgs[1]);
			IHyperlinkManager hyperlinkManager = _container.Resolve<IHyperlinkManager>();
			// Navigation is skipped when no registered handler accepts the URI.
			if (hyperlinkManager.CanHandleUri(uri))
			{
				hyperlinkManager.Navigate(uri);
			}
		}
	}

	/// <summary>
	/// Modules are loaded in a fixed order. The order is: permitted on-demand catalog modules, the
	/// Plugins folder, server-supplied and configuration-enabled module folders, then device
	/// interface folders of the current workstation. After that, credit card devices are started,
	/// AllModulesLoadedEvent is published and command-line navigation is queued.
	/// </summary>
	private void LoadModules(string[] extraModules)
	{
		foreach (ModuleInfo item in from m in _moduleCatalog.Modules
			where m.InitializationMode == InitializationMode.OnDemand
			select m)
		{
			IHasRequiredPermissions hasRequiredPermissions = item as IHasRequiredPermissions;
			// A module without required permissions loads. A module with permissions loads only if
			// every permission evaluates to Accepted; an empty list passes because All returns
			// true. Otherwise only a warning is logged.
			if (hasRequiredPermissions == null || hasRequiredPermissions.RequiredPermissions.All((Permission requiredPermission) => ((QuircoPrincipal)_clientSecurityContext.CurrentPrincipal).CheckPermission(requiredPermission) == PermissionEvaluationResult.Accepted))
			{
				Log.Info("Загружаем модуль '" + item.ModuleName + "'");
				_moduleManager.LoadModule(item.ModuleName);
			}
			else
			{
				Log.Warn("Недостаточно прав для загрузки модуля '" + item.ModuleName + "'");
			}
		}

		// The Plugins folder sits next to the entry assembly and is created when it is missing.
		string pluginsFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!, "Plugins");
		if (!Directory.Exists(pluginsFolder))
		{
			Directory.CreateDirectory(pluginsFolder);
		}

		DirectoryModuleCatalog directoryModuleCatalog = new DirectoryModuleCatalog
		{
			ModulePath = pluginsFolder
		};
		Log.Info($"{SimpleLocalizerMixin.Loc("Loading plugins from the folder")} {directoryModuleCatalog.ModulePath}");
		directoryModuleCatalog.Initialize();
		foreach (ModuleInfo module in directoryModuleCatalog.Modules)
		{
			Log.Info($"{SimpleLocalizerMixin.Loc("Adding to the list of modules")} {module.ModuleName}");
			// Each module is added to the main catalog before LoadModule, because the module
			// manager looks modules up by name in that catalog.
			_moduleCatalog.AddModule(module);
			_moduleManager.LoadModule(module.ModuleName);
		}

		// Every child of the Modules section whose Enabled value is true adds its key. For
		// example, Modules:X:Enabled = true adds "X", and a missing Enabled counts as false.
		IEnumerable<IConfigurationSection> children = ((IConfiguration)ConfigurationManager.Configuration).GetSection("Modules").GetChildren();
		List<string> enabledModules = new List<string>();
		foreach (IConfigurationSection moduleSection in children)
		{
			if (moduleSection.Get("Enabled", false))
			{
				enabledModules.Add(moduleSection.Key);
			}
		}

		// Server names come first and configured names follow, with duplicates dropped. For
		// example, ["A","B"] plus ["B","C"] gives ["A","B","C"]. With null input, only configured
		// names remain.
		extraModules = ((extraModules != null) ? extraModules.Concat(enabledModules).Distinct().ToArray() : enabledModules.ToArray());
		if (extraModules != null)
		{
			Log.Info("Processing extra modules...");
			foreach (string moduleName in extraModules)
			{
				Log.Info("Trying to load module " + moduleName);
				try
				{
					// Each name maps to a folder named after it under Modules next to the entry
					// assembly. A folder that does not exist only logs a warning.
					string moduleFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location), "Modules", moduleName);
					if (Directory.Exists(moduleFolder))
					{
						DirectoryModuleCatalog extraModuleCatalog = new DirectoryModuleCatalog
						{
							ModulePath = moduleFolder
						};
						extraModuleCatalog.Validate();
						extraModuleCatalog.Initialize();
						foreach (ModuleInfo extraModule in extraModuleCatalog.Modules)
						{
							Log.Info("Обнаружен дополнительный модуль '" + extraModule.ModuleName + " (" + extraModule.ModuleType + ")', загружаем");
							_moduleCatalog.AddModule(extraModule);
							_moduleManager.LoadModule(extraModule.ModuleName);
						}
					}
					else
					{
						Log.Warn("No module found in folder: " + moduleFolder);
					}
				}
				catch (Exception ex)
				{
					Log.Error("Error loading module " + moduleName, ex);
				}
			}
		}

		Log.Info(SimpleLocalizerMixin.Loc("Loading modules activated on this workstation"));
		// The current workstation is the first dictionary entry that is on this machine, is active
		// and is not deleted. If none matches, the method returns here. Device modules, credit
		// card start-up, AllModulesLoadedEvent and navigation are then all skipped.
		WorkstationViewModel workstationViewModel = _container.Resolve<ViewModelContext>().Dictionaries.Workstation.FirstOrDefault(delegate(WorkstationViewModel workstation)
		{
			return workstation.IsCurrentMachine && workstation.IsActive && !workstation.DeletedDate.HasValue;
		});
		if (workstationViewModel == null)
		{
			Log.Info("Рабочая станция не обнаружена в списке словарей, модули не загружаются");
			return;
		}

		IEnumerable<string> deviceInterfaces = workstationViewModel.ExternalDevices.Select((ExternalDeviceViewModel x) => x.ExternalDeviceInterface.DeviceInterfaceName);
		IEnumerable<string> fiscalPrinterInterfaces = workstationViewModel.FiscalPrinters.Select((FiscalPrinterViewModel x) => x.ExternalDeviceInterface.DeviceInterfaceName);
		// Union merges the interface names of external devices and fiscal printers, and each name
		// is loaded once even if both lists contain it.
		foreach (string interfaceName in deviceInterfaces.Union(fiscalPrinterInterfaces).ToList())
		{
			string interfaceFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!, "Modules", interfaceName);
			if (!Directory.Exists(interfaceFolder))
			{
				// A missing folder is skipped without a warning or notification when the name ends
				// with ".Emulator". Any other missing folder produces both.
				if (!interfaceName.EndsWith(".Emulator"))
				{
					Log.Warn($"{SimpleLocalizerMixin.Loc("CantFoundFolder")} {interfaceFolder}");
					_notificationsManager.Show(NotificationLevel.Warning, "Модуль не обнаружен", "В настройках этой рабочей станции подключен модуль '" + interfaceName + "', однако его не удалось обнаружить в папке '" + interfaceFolder + "'.", null, true);
				}

				continue;
			}

			Log.Info($"{SimpleLocalizerMixin.Loc("Сonnecting the modules from the folder")} {interfaceFolder}");
			try
			{
				DirectoryModuleCatalog interfaceModuleCatalog = new DirectoryModuleCatalog
				{
					ModulePath = interfaceFolder
				};
				interfaceModuleCatalog.Validate();
				interfaceModuleCatalog.Initialize();
				foreach (ModuleInfo interfaceModule in interfaceModuleCatalog.Modules)
				{
					Log.Info("Обнаружен модуль '" + interfaceModule.ModuleName + " (" + interfaceModule.ModuleType + ")', загружаем");
					_moduleCatalog.AddModule(interfaceModule);
					_moduleManager.LoadModule(interfaceModule.ModuleName);
				}
			}
			catch (Exception ex)
			{
				Log.Error("Module '" + interfaceName + "' initialization error", ex);
				_notificationsManager.Show(NotificationLevel.Error, "Ошибка инициализации модуля", "При инициализации модуля '" + interfaceName + "' произошла ошибка. Приложение может работать некорректно.", ex.Message, true);
			}
		}

		// Resolved after all folders are loaded, so devices registered by the loaded modules are
		// started too.
		foreach (ICreditCardProcessingDevice device in _container.ResolveAll<ICreditCardProcessingDevice>())
		{
			Log.Info($"Starting module {device.GetType()}''");
			device.Start();
		}

		_eventAggregator.GetEvent<AllModulesLoadedEvent>().Publish(0);
		// Queued at Background priority on the current thread's dispatcher, so navigation runs
		// after pending higher-priority work.
		Dispatcher.CurrentDispatcher.BeginInvoke(new Action(ExecuteNavigationIfNeeded), DispatcherPriority.Background);
	}

	/// <summary>
	/// Cleanup runs only for a logged-in session whose closing has not been cancelled. All credit
	/// card devices are stopped first. Then each external device of the current workstation is
	/// looked up by type and interface name and disposed.
	/// </summary>
	private void OnApplicationClosingEvent(ApplicationClosingEventPayload obj)
	{
		if (!_isLogged || obj.Cancel)
		{
			return;
		}

		DictionaryRegistry dictionaries = _container.Resolve<ViewModelContext>().Dictionaries;
		foreach (ICreditCardProcessingDevice item in _container.ResolveAll<ICreditCardProcessingDevice>())
		{
			Log.Info($"Stopping module '{item.GetType()}'");
			item.Stop();
		}

		WorkstationViewModel workstationViewModel = dictionaries.Workstation.FirstOrDefault(delegate(WorkstationViewModel workstation)
		{
			return workstation.IsCurrentMachine && workstation.IsActive && !workstation.DeletedDate.HasValue;
		});
		if (workstationViewModel == null)
		{
			return;
		}

		foreach (ExternalDeviceViewModel externalDevice in workstationViewModel.ExternalDevices)
		{
			try
			{
				// Device types not listed in the switch leave this null, and the dispose call does
				// nothing.
				IQuircoDevice quircoDevice = null;
				switch (externalDevice.ExternalDeviceInterface.Type)
				{
					case ExternalDeviceType.KeyCard:
						quircoDevice = ServiceLocator.Current.GetInstance<IKeyCardDevice>(externalDevice.ExternalDeviceInterface.DeviceInterfaceName);
						break;
					case ExternalDeviceType.CreditCard:
						quircoDevice = ServiceLocator.Current.GetInstance<ICreditCardProcessingDevice>(externalDevice.ExternalDeviceInterface.DeviceInterfaceName);
						break;
					case ExternalDeviceType.RecognitionDevice:
						quircoDevice = ServiceLocator.Current.GetInstance<IRecognitionDevice>(externalDevice.ExternalDeviceInterface.DeviceInterfaceName);
						break;
				}

				(quircoDevice as IDisposable)?.Dispose();
			}
			catch (Exception ex)
			{
				Log.Error("Error disposing external interface: " + externalDevice.ExternalDeviceInterface?.DeviceInterfaceName, ex);
			}
		}
	}

	private void ShowLoginScreen()
	{
		ClearMainRegion();
		_regionViewRegistry.RegisterViewWithRegion(RegionNames.MainContentRegion, typeof(LoginView));
	}

	/// <summary>
	/// Only the first active view is removed, and an empty region is left as it is.
	/// </summary>
	private void ClearMainRegion()
	{
		IRegion region = _regionManager.Regions[RegionNames.MainContentRegion];
		object obj = region.ActiveViews.FirstOrDefault();
		if (obj != null)
		{
			region.Remove(obj);
		}
	}
}
