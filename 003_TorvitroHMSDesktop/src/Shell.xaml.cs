using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Quirco.Common.Launcher.Events;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop
{
	/// <summary>
	/// The main window: hosts the regions the modules place their views in. Closing it publishes
	/// ApplicationClosingEvent, and a handler that sets Cancel keeps it open.
	/// </summary>
	public partial class Shell : Window
	{
		private readonly IEventAggregator _eventAggregator;

		public Shell(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			InitializeComponent();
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
