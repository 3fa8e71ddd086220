// Stand-in for Prism 6 (Prism.Unity): starts a Prism application on a Unity container. Run makes
// the module catalog and the container, registers the Prism services as singletons, points the
// CommonServiceLocator at the container, maps the region adapters, creates the shell (its regions
// get the application's region manager) and loads the modules that load at startup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;
using Prism.Events;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        /// <summary>
        /// Prism's Run also creates a logger, sets the view-model locator to resolve from the
        /// container and adds the default region behaviors; this stub does none of these.
        /// </summary>
        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();
            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            ConfigureRegionAdapterMappings();

            Shell = CreateShell();
            if (Shell != null)
            {
                RegionManager.SetRegionManager(Shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell();
            }

            InitializeModules();
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance(ModuleCatalog);
            Container.RegisterType<IServiceLocator, UnityServiceLocatorAdapter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModuleManager, ModuleManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<RegionAdapterMappings>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionViewRegistry, RegionViewRegistry>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionNavigationService, RegionNavigationService>();
        }

        protected virtual void ConfigureServiceLocator()
        {
            var locator = Container.Resolve<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            var mappings = Container.Resolve<RegionAdapterMappings>();
            mappings.RegisterMapping(typeof(Selector), new SelectorRegionAdapter());
            mappings.RegisterMapping(typeof(ItemsControl), new ItemsControlRegionAdapter());
            mappings.RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter());
            return mappings;
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }
    }
}
