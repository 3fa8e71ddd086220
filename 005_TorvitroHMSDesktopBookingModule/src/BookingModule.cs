/*
 * Makes the booking module's views resolvable by name, shows its view model in the main navigation
 * region, merges its dialog resources into the application, exposes the view model as a named
 * hyperlink handler and registers its main commands as global hot keys. Initialize needs a running
 * WPF application, since it writes to Application.Current.
 */
namespace Torvitro.HMS.Desktop.BookingModule
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Booking;
    using BookingWizard;
    using BookingWizard.Shared;
    using Availability;
    using Availability.Diagnostics;
    using Availability.Overbooking;
    using BookingList;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Prism.Modularity;
    using Prism.Regions;
    using Quirco.Common.Prism.Navigation.Links;
    using Quirco.Common.WPF.HotKeys;

    [ExcludeFromCodeCoverage]
    public class BookingModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public BookingModule(IRegionManager regionManager, IUnityContainer container)
        {
            _regionManager = regionManager;
            _container = container;
        }

        public void Initialize()
        {
            // Without a lifetime manager, Unity returns a new instance each time a view is
            // resolved as object under its name.
            _container.RegisterType<object, SearchListView>("SearchListView");
            _container.RegisterType<object, ArrivalsListView>("ArrivalsListView");
            _container.RegisterType<object, DeparturesListView>("DeparturesListView");
            _container.RegisterType<object, InhouseListView>("InhouseListView");
            _container.RegisterType<object, UnpaidListView>("UnpaidListView");
            _container.RegisterType<object, WaitListView>("WaitListView");

            _container.RegisterType<object, BookingView>("BookingView");
            _container.RegisterType<object, BookingWizard.BookingWizard>("BookingWizard");
            _container.RegisterType<object, SharedBookingWizard>("SharedBookingWizard");
            _container.RegisterType<object, DiagnosticsView>("DiagnosticsView");
            _container.RegisterType<object, OverbookingView>("OverbookingView");
            _container.RegisterType<object, PropertyAvailabilityView>("PropertyAvailabilityView");

            // A hierarchical lifetime keeps one instance per container, so the region, the
            // hyperlink factory and the hot key step below all get the same view model.
            _container.RegisterType<BookingModuleViewModel>(new HierarchicalLifetimeManager());
            // The lambda defers resolving the view model until the region needs the view.
            _regionManager.RegisterViewWithRegion("MainNavigationRegion",
                () => _container.Resolve<BookingModuleViewModel>());

            var resources = new ResourceDictionary
            {
                Source = new Uri("/Torvitro.HMS.Desktop.BookingModule;component/Dialogs.xaml", UriKind.RelativeOrAbsolute)
            };
            // Merging into application resources makes the dialog resources available to every
            // window.
            Application.Current.Resources.MergedDictionaries.Add(resources);

            // The factory resolves the shared view model on each request instead of building a
            // separate handler.
            _container.RegisterFactory<IHyperlinkHandler>("BookingModuleViewModel",
                c => c.Resolve<BookingModuleViewModel>()
                );
            // This resolves the view model now, creating it during Initialize if the region has
            // not yet done so.
            _container.Resolve<HotKeyGlobalRegistry>().RegisterHotKeys(_container.Resolve<BookingModuleViewModel>().MainCommands);
        }
    }
}
