using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Integration
{
	/// <summary>
	/// Card of the call-charging (rater) integration settings.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class TarificatorView : ActivatableUserControl
	{
		public TarificatorView(TarificatorViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
		}
	}
}
