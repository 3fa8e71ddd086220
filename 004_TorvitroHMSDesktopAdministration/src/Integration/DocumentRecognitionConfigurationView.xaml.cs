/*
 * Code-behind for the document recognition configuration view. It builds the XAML-defined UI and
 * binds it to the view model that the constructor receives.
 */
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Integration
{
	/// <summary>
	/// Interaction logic for DocumentRecognitionConfigurationView.xaml
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class DocumentRecognitionConfigurationView : ActivatableUserControl
	{
		public DocumentRecognitionConfigurationView(DocumentRecognitionConfigurationViewModel dataContext)
		{
			InitializeComponent();
			// Set after InitializeComponent so the bindings declared in the XAML resolve against
			// the injected view model.
			DataContext = dataContext;
		}
	}
}
