/*
 * Code-behind for a control exported through MEF and derived from ActivatableUserControl. The
 * constructor only loads the XAML, and no data context is set here.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Prism.Navigation.Controls;


namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
	[Export]
	[ExcludeFromCodeCoverage]
	public partial class ModuleNavigationOverview : ActivatableUserControl
	{
		public ModuleNavigationOverview()
		{
			InitializeComponent();
		}
	}
}
