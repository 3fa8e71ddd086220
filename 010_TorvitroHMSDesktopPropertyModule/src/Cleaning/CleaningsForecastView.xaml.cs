/*
 * Code-behind for the cleaning forecast view, an activatable user control whose constructor only
 * loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	/// <summary>
	/// Логика взаимодействия для CleaningsForecastView.xaml
	/// </summary>
	public partial class CleaningsForecastView : ActivatableUserControl
	{
		public CleaningsForecastView()
		{
			InitializeComponent();
		}
	}
}
