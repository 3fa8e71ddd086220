/*
 * Fills the Unity container that the desktop client resolves its services from, and must run
 * before anything resolves them. User settings are created and upgraded first, then registered
 * under two contracts. The rest are type mappings: those given a
 * ContainerControlledLifetimeManager share one instance per container, and those without one get a
 * new instance on each resolve. Two choices are made at startup. The SyncMode setting picks the
 * task manager, and the authentication mode read from the configuration provider picks the
 * credentials provider, so that provider has to be registered before it is resolved.
 */
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Configuration;
using Torvitro.HMS.Desktop.Infrastructure.Currency;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Events;
using Unity;
using Unity.Lifetime;
using Prism.Events;
using Prism.Unity;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.DeviceIntergration.Fiscals.Emulator;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.ServiceClient;
using Quirco.Common.Launcher;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.Reporting;
using Quirco.Common.Reporting.Wpf.Filters.Contracts;
using Quirco.Common.WPF.HotKeys;
using Quirco.Common.WPF.TelerikExtensions;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    public static class Bootstrapper
    {
        public static void Initialize(IUnityContainer container)
        {
            var applicationSettings = new TorvitroApplicationSettings();
            // Upgrade is called before the instance is registered, so every consumer receives
            // already-migrated settings. The flag is then cleared on this instance so the
            // migration is not repeated through it.
            if (applicationSettings.UpgradeRequired)
            {
                applicationSettings.Upgrade();  // Migrate user settings from old version (if such exist)
                applicationSettings.UpgradeRequired = false;
            }

            // The same settings object is registered under its concrete type and as
            // IRadGridViewSettingsStorage, so both resolve to one shared instance.
            container.RegisterInstance(applicationSettings, new ContainerControlledLifetimeManager());
            container.RegisterInstance(typeof(IRadGridViewSettingsStorage), applicationSettings, new ContainerControlledLifetimeManager());

            container.RegisterType<IAutoUpdater, AutoUpdater>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            container.RegisterType<IClientSecurityContext, ClientSecurityContext>(new ContainerControlledLifetimeManager());
            container.RegisterType<IClientContext, ClientContext>(new ContainerControlledLifetimeManager());

            // When SyncMode is true, SyncTaskManager is registered; otherwise AsyncTaskManager is.
            // Either one is a container-wide singleton.
            if (ConfigurationManager.Get<bool>("SyncMode"))
            {
                container.RegisterType<ITaskManager, SyncTaskManager>(new ContainerControlledLifetimeManager());
            }
            else
            {
                container.RegisterType<ITaskManager, AsyncTaskManager>(new ContainerControlledLifetimeManager());
            }

            container.RegisterType<DictionaryRegistry>(new ContainerControlledLifetimeManager());

            // No lifetime manager is given here, so Unity's default transient lifetime applies and
            // each resolve creates a new callback and a new configuration provider.
            container.RegisterType<INotificationServiceCallback, NotificationServiceClientCallback>();
            container.RegisterType<IConfigurationProvider, DefaultConfigurationProvider>();

            // This resolve happens during registration, so IConfigurationProvider must already be
            // registered above. The resolved object is a throwaway transient instance that is used
            // only to read AuthenticationMode.
            if (container.Resolve<IConfigurationProvider>().AuthenticationMode == ClientAuthenticationMode.DatabaseUser)
            {
                // Try to auto-login user in desktop client.
                container.RegisterType<IUserCredentialsProvider, StaticCredentialsProvider>(new ContainerControlledLifetimeManager());
            }
            else
            {
                // Try to auto-login the user from under his Windows credentials.
                container.RegisterType<IUserCredentialsProvider, WindowsCredentialsProvider>();
            }

            container.RegisterType<ITorvitroConfigurationProvider, TorvitroConfigurationProvider>(new ContainerControlledLifetimeManager());
            
            container.RegisterType<IRecentItemsModel, RecentItemsModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<NotificationsManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISubscriptionManager, SubscriptionManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IReportFactory, TorvitroClientReportFactory>(new ContainerControlledLifetimeManager());

            // Transient, so each consumer gets its own filter repository.
            container.RegisterType<IFilterRepository, TorvitroFilterRepository>();


            container.RegisterType<IHyperLinkHandlerFactory, HyperLinkHandlerFactory>(new ContainerControlledLifetimeManager());
            container.RegisterType<IHyperlinkManager, HyperlinkManager>(new ContainerControlledLifetimeManager());

            // This is a named registration, so it is resolved only when the
            // KnownDeviceInterfaces.FiscalConsoleEmulator name is requested, not by a plain
            // IFiscalDeviceInterface resolve.
            container.RegisterType<IFiscalDeviceInterface, FiscalConsoleEmulator>(KnownDeviceInterfaces.FiscalConsoleEmulator);


            // HierarchicalLifetimeManager gives one rate provider per container and a separate one
            // for each child container, unlike the container-wide singletons above.
            container.RegisterType<ICurrencyExchangeRateProvider, CurrencyExchangeRatesProvider>(new HierarchicalLifetimeManager());

            container.RegisterType<HotKeyGlobalRegistry>(new ContainerControlledLifetimeManager());
            container.RegisterType<GuestRegistrationResponsiblePersonSource>(new ContainerControlledLifetimeManager());
        }
    }
}
