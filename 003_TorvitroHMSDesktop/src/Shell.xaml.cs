using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Prism.Regions;
using Quirco.Common.Launcher.Events;
using Quirco.Common.Prism.Navigation.Base;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.User;
using Unity;

namespace Torvitro.HMS.Desktop
{
	/// <summary>
	/// The main window: hosts the regions the modules place their views in. Closing it publishes
	/// ApplicationClosingEvent, and a handler that sets Cancel keeps it open.
	/// </summary>
	public partial class Shell : Window
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IRegionManager _regionManager;
		private readonly IUnityContainer _container;

		public Shell(IEventAggregator eventAggregator, IRegionManager regionManager, IUnityContainer container)
		{
			_eventAggregator = eventAggregator;
			_regionManager = regionManager;
			_container = container;
			InitializeComponent();
			// On the UI thread, so after the publish returns: the infrastructure module has set the
			// signed-in principal and the current property by then.
			eventAggregator.GetEvent<LoggedInEvent>().Subscribe(OnLoggedIn, ThreadOption.UIThread);
		}

		/// <summary>
		/// A new sign-in shows the user context and the folio search box ("SmartSearch", registered
		/// by the accounting module); an unlock changes nothing.
		/// </summary>
		private void OnLoggedIn(LoggedInEventPayload payload)
		{
			if (!payload.NewLogin || !payload.Principal.Identity.IsAuthenticated)
				return;
			_regionManager.RegisterViewWithRegion(RegionNames.TopRightRegion, typeof(UserContextView));
			_regionManager.RegisterViewWithRegion(RegionNames.TopRightRegion, () => _container.Resolve<object>("SmartSearch"));
		}

		/// <summary>
		/// A module chosen shows its chosen section again, or its first one if it opens at once.
		/// </summary>
		private void OnModuleSelected(object sender, SelectionChangedEventArgs e)
		{
			if (e.OriginalSource != sender)
				return;
			var module = ((TabControl)sender).SelectedItem as ModuleViewModel;
			if (module == null)
				return;
			if (module.SelectedSection != null)
				module.SelectedSection.Navigate();
			else if (module.ActivateFirstSection)
				module.SelectedSection = module.Sections.FirstOrDefault();
		}

		private void OnSectionSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			var module = ((FrameworkElement)sender).DataContext as ModuleViewModel;
			var section = e.NewValue as NavigationIntent;
			if (module != null && section != null)
				module.SelectedSection = section;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			var payload = new ApplicationClosingEventPayload();
			_eventAggregator.GetEvent<ApplicationClosingEvent>().Publish(payload);
			e.Cancel = payload.Cancel;
			base.OnClosing(e);
		}
	}
}
