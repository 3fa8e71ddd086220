/*
 * Wires the Clients screens into the Prism shell. Construction runs first: when the current
 * principal is allowed background fiscalization, it subscribes to fiscalization queue change
 * notifications and creates one BackgroundFiscalizer in the container. Initialize then registers
 * the views by name and registers the module view model. It adds that view model to the navigation
 * region, loads the module's dialog resources, and binds the view model as a hyperlink handler and
 * as the source of hot keys.
 */
using System;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport;
using Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Events;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Prism.Modularity;
using Prism.Regions;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.WPF.HotKeys;

namespace Torvitro.HMS.Desktop.ClientsModule
{
	public class ClientsModule : IModule
	{
		private readonly IRegionManager _regionManager;
		private readonly IUnityContainer _container;

		public ClientsModule(IRegionManager regionManager, IUnityContainer container, INotificationServiceAsync notificationService)
		{
			_regionManager = regionManager;
			_container = container;
			// The cast assumes the thread principal is a TorvitroPrincipal; any other principal
			// throws InvalidCastException while the module is being constructed.
			if (((TorvitroPrincipal)System.Threading.Thread.CurrentPrincipal).CheckPermission(TorvitroPermission.Folio_BackgroundFiscalization) == PermissionEvaluationResult.Allowed)
			{
				notificationService.Subscribe(
								typeof(FiscalizationQueueChangedEvent).FullName);
				// Container-controlled lifetime keeps one instance per container, and resolving it
				// at once creates the fiscalizer now. The fiscalization queue section in
				// ClientsModuleViewModel later resolves this same instance. That section is gated
				// by the same permission, so it can only be reached when this registration has
				// run.
				_container.RegisterType<BackgroundFiscalizer>(new ContainerControlledLifetimeManager());
				_container.Resolve<BackgroundFiscalizer>();
			}
		}

		/// <summary>
		/// Views are registered as object under string names, and the section and card names used
		/// in ClientsModuleViewModel, such as "CompanyProfileView", must match these keys for
		/// navigation to find them.
		/// </summary>
		public void Initialize()
		{
			// Регистрируем представления (кнопки, переключающие представления в регионе "MainNavigationRegion"
			// РЕГИОН "MainNavigationRegion" - НАВИГАЦИЯ В МОДУЛЕ "Clients"

			_container.RegisterType<object, CompanyProfilesListView>("CompanyProfilesListView");
			_container.RegisterType<object, CompanyProfileView>("CompanyProfileView");
			_container.RegisterType<object, GuestProfileListView>("GuestProfileListView");
            _container.RegisterType<object, GuestProfileView>("GuestProfileView");
			_container.RegisterType<object, BankExchangeImportView>("BankExchangeImportView");
			_container.RegisterType<object, InvoicesListView>("InvoicesListView");
			_container.RegisterType<object, FiscalizationQueueView>("FiscalizationQueueView");

			// Hierarchical lifetime gives one instance per container, so the region view, the
			// hyperlink handler and the hot key source below share one view model when resolved
			// from this container.
			_container.RegisterType<ClientsModuleViewModel>(new HierarchicalLifetimeManager());

			_regionManager.RegisterViewWithRegion("MainNavigationRegion", () => _container.Resolve<ClientsModuleViewModel>());

			System.Windows.Application.Current.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary { Source = new Uri("/Torvitro.HMS.Desktop.ClientsModule;component/Dialogs.xaml", UriKind.RelativeOrAbsolute) });

			// The handler is registered under the name "ClientsModuleViewModel", and the factory
			// hands back the module view model itself.
			_container.RegisterFactory<Quirco.Common.Prism.Navigation.Links.IHyperlinkHandler>("ClientsModuleViewModel", c => c.Resolve<ClientsModuleViewModel>());

			var hotKeyRegistry = _container.Resolve<Quirco.Common.WPF.HotKeys.HotKeyGlobalRegistry>();
			var viewModel = _container.Resolve<ClientsModuleViewModel>();
			// Hot keys come from the resolved view model's main commands, so they match the
			// commands built in InitializeMainCommands.
			hotKeyRegistry.RegisterHotKeys(viewModel.MainCommands);
		}
	}
}
