/*
 * Registers the group booking views under string names and the module view model with the Unity
 * container. It then places that view model in the main navigation region, exposes it as a named
 * hyperlink handler and registers its main commands as global hot keys. All of this happens once,
 * in Initialize, which Prism calls when it loads the module.
 */
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineView;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Prism.Modularity;
using Prism.Regions;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.WPF.HotKeys;

namespace Torvitro.HMS.Desktop.BookingModule
{
    [ExcludeFromCodeCoverage]
    public class GroupBookingModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        public GroupBookingModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }
        public void Initialize()
        {
            // Each view is registered as object under a name, so navigation can resolve it from
            // the view-name strings that the sections use.
            _container.RegisterType<object, GroupBookingView>("GroupBookingView");
            _container.RegisterType<object, GroupBookingListView>("GroupBookingListView");
            _container.RegisterType<object, GroupBookingEventsListView>("GroupBookingEventsListView");
            _container.RegisterType<object, LodgingTimelineView>("LodgingTimelineView");
            // A hierarchical lifetime keeps one view model per container, so the region lambda,
            // the hyperlink factory and the hot-key step get the same instance when they resolve
            // from this container.
            _container.RegisterType<GroupBookingModuleViewModel>(new HierarchicalLifetimeManager());
            _regionManager.RegisterViewWithRegion("MainNavigationRegion", () => _container.Resolve<GroupBookingModuleViewModel>());
            _container.RegisterFactory<IHyperlinkHandler>("GroupBookingModuleViewModel", c => c.Resolve<GroupBookingModuleViewModel>());
            var globalHotKeyRegistry = _container.Resolve<HotKeyGlobalRegistry>();
            var viewModel = _container.Resolve<GroupBookingModuleViewModel>();
            globalHotKeyRegistry.RegisterHotKeys(viewModel.MainCommands);
        }
    }
}
