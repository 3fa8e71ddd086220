namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{
	using Quirco.Common.Prism.Navigation.Controls;

	/// <summary>
	/// Interaction logic for RepairRequestView.xaml
	/// </summary>
	public partial class RepairRequestView : CardUserControl
	{
		/// <summary>
		/// Card view for one repair request, opened from the list's open-item command.
		/// </summary>
		public RepairRequestView()
		{
			InitializeComponent();
		}
	}
}
