/*
 * Code-behind for a user control that takes keyboard focus once it has loaded.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for FolioAddPaymentView.xaml
	/// </summary>
	public partial class FolioAddPaymentView : UserControl
	{
		public FolioAddPaymentView()
		{
			this.InitializeComponent();

			this.Loaded += this.FolioAddPaymentView_Loaded;
		}

		/// <summary>
		/// Focus is requested on Loaded, when the control has become part of the displayed tree.
		/// </summary>
		private void FolioAddPaymentView_Loaded(object sender, RoutedEventArgs e)
		{
			this.Focus();
		}
	}
}
