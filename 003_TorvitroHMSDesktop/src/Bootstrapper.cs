/*
 * Runs the desktop application's startup on Prism with a Unity container. It loads XML settings,
 * registers shared services, lists the feature modules with their required permissions, and
 * creates and shows the main window. Prism's bootstrapper calls these overrides in its own order:
 * catalog first, then container configuration, then shell creation, so settings and services exist
 * before the shell resolves them. Theme changes published on the event aggregator are written to
 * user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Common.Logging;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.Desktop.Common.Accounting;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.AdministrationModule;
using Torvitro.HMS.Desktop.BookingModule;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.PropertyModule;
using Torvitro.HMS.Desktop.TasksModule;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.ReportingModule;
using Microsoft.Extensions.Configuration;
using Unity;
using Unity.Lifetime;
using Prism.Events;
using Prism.Modularity;
using Prism.Unity;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Prism.Modules;
using Quirco.Common.Theming;
using Quirco.Common.WPF.Help;
using Quirco.Common.WPF.ModalDialog;
using ModuleInfo = Quirco.Common.Prism.Modules.ModuleInfo;
using ConfigurationManager = Quirco.Common.Infrastructure.Configuration.ConfigurationManager;

namespace Torvitro.HMS.Desktop
{
	public class Bootstrapper : UnityBootstrapper
	{
		protected override DependencyObject CreateShell()
		{
			Log.Info("Creating shell");
			// Registered as a singleton before the shell is resolved, so the shell and every later
			// consumer share one operations tracker.
			// Unity 5 keeps a mapping's lifetime apart from the class's: consumers of the class share it too.
			this.Container.RegisterType<AsyncOperationsViewModel>(new ContainerControlledLifetimeManager());
			this.Container.RegisterType<IAsyncOperationsInfo, AsyncOperationsViewModel>(
				new ContainerControlledLifetimeManager());
			// Unity builds the shell and its constructor dependencies, including the singleton
			// tracker registered just above.
			return Container.Resolve<Shell>();
		}

		protected override void ConfigureContainer()
		{
			// The local file is optional and added after the main one, so any key it defines
			// overrides the same key from torvitro.config; a missing torvitro.config throws.
			// Built before any registration, as those below read settings (SyncMode, AuthenticationMode).
			ConfigurationManager.Configuration =
				new ConfigurationBuilder()
					.AddXmlFile("torvitro.config")
					.AddXmlFile("torvitro.local.config", true)
					.Build();
			// The base call registers Prism's default services, such as the event aggregator
			// resolved below, so it must run before that resolve.
			base.ConfigureContainer();
			Infrastructure.Bootstrapper.Initialize(Container);
			BL.Clients.Bootstrapper.Initialize(Container, null);
			// One modal dialog service instance is shared by every consumer.
			this.Container.RegisterType<IModalDialogService, MultiModalDialogService>(
				new ContainerControlledLifetimeManager());
			// Subscribed once during container setup, so every later theme change is persisted by
			// OnThemeChanged.
			this.Container.Resolve<IEventAggregator>()
				.GetEvent<ThemeChanged>()
				.Subscribe(this.OnThemeChanged);
		}

		/// <summary>
		/// Stores only the theme's name and saves the user settings immediately on each change.
		/// </summary>
		private void OnThemeChanged(Theme obj)
		{
			Properties.Settings.Default.Theme = obj.Name;
			Properties.Settings.Default.Save();
		}

		protected static readonly ILog Log = LogManager.GetLogger(typeof(Bootstrapper));

		protected override void InitializeShell()
		{
			Log.Info("Initializing shell");
			base.InitializeShell();
			// Merges dialog resources from the accounting assembly into the application-wide
			// dictionary, so views anywhere can find them.
			Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source = new Uri("/Torvitro.HMS.Desktop.Common.Accounting;component/Dialogs.xaml",
					UriKind.RelativeOrAbsolute)
			});
			Log.Info("Showing shell window");
			// The shell comes back as a DependencyObject, and this cast throws if it is not a
			// Window.
			Application.Current.MainWindow = (Window) this.Shell;
			Application.Current.MainWindow.Show();
			HelpProvider.Initialize(null);
		}

		protected override IModuleCatalog CreateModuleCatalog()
		{
			Log.Info("Creating module catalog");
			ModuleCatalog catalog = new ModuleCatalog();

			// Infrastructure and accounting initialize as soon as they are available. Every other
			// module loads on demand and records the one permission needed to access it.
			catalog.AddModule<InfrastructureModule>(InitializationMode.WhenAvailable);
			catalog.AddModule<AccountingModule>(InitializationMode.WhenAvailable);
			catalog.AddModule<BookingModule.BookingModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Booking_Module_Access });
			catalog.AddModule<GroupBookingModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.GroupBooking_Module_Access });
			catalog.AddModule<TasksModule.TasksModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Tasks_Module_Access });
			catalog.AddModule<PropertyModule.PropertyModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Property_Module_Access });
			catalog.AddModule<ClientsModule.ClientsModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Clients_Module_Access });
			catalog.AddModule<ReportingModule.ReportingModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Reporting_Module_Access });
			catalog.AddModule<AdministrationModule.AdministrationModule>(InitializationMode.OnDemand,
				new Permission[] { TorvitroPermission.Administration_Module_Access });
			return catalog;
		}
	}

	internal static class ModuleCatalogMixin
	{
		// Overload: module has no permission requirement.
		public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, InitializationMode initializationMode,
			params Type[] dependsOn) where T : IModule
		{
			// Passes an empty array rather than null, so RequiredPermissions is always set.
			return AddModule<T>(catalog, initializationMode, new Permission[0], dependsOn);
		}

		// Overload: module has permission requirements.
		public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, InitializationMode initializationMode,
			IEnumerable<Permission> requiredPermissions, params Type[] dependsOn) where T : IModule
		{
			Type moduleType = typeof(T);
			// ModuleType holds the assembly-qualified name used to load the type, and ModuleName
			// holds the short name; for BookingModule.BookingModule it is "BookingModule".
			ModuleInfo info = new ModuleInfo
			{
				ModuleType = moduleType.AssemblyQualifiedName,
				ModuleName = moduleType.Name,
				InitializationMode = initializationMode,
				RequiredPermissions = requiredPermissions
			};
			// The null check covers a caller passing null explicitly for the params array. With no
			// dependencies, DependsOn keeps its default.
			if (dependsOn != null && dependsOn.Any())
			{
				// Each dependency is recorded by its assembly-qualified type name.
				info.DependsOn = new System.Collections.ObjectModel.Collection<string>(
					dependsOn.Select(d => d.AssemblyQualifiedName).ToList());
			}

			catalog.AddModule(info);
			return catalog;
		}
	}
}
