/*
 * Prism module that wires the administration area into the shell when Initialize runs. It
 * registers the administration view model with Unity and places it in the main navigation region.
 * It merges the module's dialog resources into the application, registers its screens under string
 * keys for navigation, exposes the view model as a hyperlink handler, and hooks its main commands
 * into the global hot key registry.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Common.Logging;
using Torvitro.HMS.Desktop.AdministrationModule.Calendar;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;
using Torvitro.HMS.Desktop.AdministrationModule.Integration;
using Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks;
using Torvitro.HMS.Desktop.AdministrationModule.Miscellaneous;
using Torvitro.HMS.Desktop.AdministrationModule.Support;
using Torvitro.HMS.Desktop.AdministrationModule.User;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Prism.Modularity;
using Prism.Regions;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.Common.WPF.HotKeys;

#endregion

namespace Torvitro.HMS.Desktop.AdministrationModule {
    /// <summary>
    /// Prism initializes the module named Infrastructure before this one.
    /// </summary>
    [ModuleDependency(@"Infrastructure")]
    [ExcludeFromCodeCoverage]
    public class AdministrationModule : IModule {
        #region Fields

        /// <summary>
        /// A static logger shared by every instance of the module.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger(typeof(AdministrationModule));

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Only stores the injected services; all registration is deferred until Prism calls
        /// Initialize.
        /// </summary>
        public AdministrationModule(IRegionManager regionManager, IUnityContainer container) {
            _regionManager = regionManager;
            _container = container;
        }

        #endregion

        #region Interface Implementations

        #region IModule

        public void Initialize() {
            Log.InfoFormat("Initializing Administration module with container {0}", _container);

            // With a hierarchical lifetime, this container hands out one shared view model
            // instance. The resolves below in the region lambda, the hyperlink factory and the hot
            // key setup all get that same object.
            _container.RegisterType<AdministrationModuleViewModel>(new HierarchicalLifetimeManager());

            // The lambda is not run here; the region manager calls it when the region needs its
            // content.
            _regionManager.RegisterViewWithRegion(@"MainNavigationRegion", () => _container.Resolve<AdministrationModuleViewModel>());

            // MergeDictionary
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Torvitro.HMS.Desktop.AdministrationModule;component/Dialogs.xaml", UriKind.RelativeOrAbsolute) });

            //module-specific
            _container.RegisterType<object, DictionaryManagementView>("DictionaryManagementView");
            // Views are registered as object under a name, so a lookup must use the key string,
            // not the type name. For example, RatesDetailsView is found only as "RateDetailsView".
            _container.RegisterType<object, DictionaryManagementCommands>("DictionaryManagementCommands");
            _container.RegisterType<object, UserDetailsView>("UserDetailsView");
            _container.RegisterType<object, RatesDetailsView>("RateDetailsView");
            _container.RegisterType<object, PropertyCalendarListView>("PropertyCalendarListView");
            _container.RegisterType<object, InvoiceBlankListView>("InvoiceBlankListView");
            _container.RegisterType<object, SupportView>("SupportView");

            _container.RegisterType<object, EntityChangeLogEntryListView>("EntityChangeLogEntryListView");
            _container.RegisterType<object, ReserveMasterView>("ReserveMasterView");
            _container.RegisterType<object, TarificatorView>("TarificatorView");
            _container.RegisterType<object, FieldObligatorinessListView>("FieldObligatorinessListView");
            _container.RegisterType<object, DocumentRecognitionConfigurationView>("DocumentRecognitionConfigurationView");

            _container.RegisterType<object, LogListView>("LogListView");

            // The named IHyperlinkHandler resolves to the shared view model, so links are handled
            // by the instance shown in the region.
            _container.RegisterFactory<IHyperlinkHandler>("AdministrationModuleViewModel", c => c.Resolve<AdministrationModuleViewModel>());

            // HotKey Handling
            var registry = _container.Resolve<HotKeyGlobalRegistry>();
            // This is the same shared instance, so hot keys invoke the commands of the view model
            // that is on screen.
            var vm = _container.Resolve<AdministrationModuleViewModel>();
            registry.RegisterHotKeys(vm.MainCommands);
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Both fields are set once in the constructor and used only by Initialize.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        #endregion
    }
}
