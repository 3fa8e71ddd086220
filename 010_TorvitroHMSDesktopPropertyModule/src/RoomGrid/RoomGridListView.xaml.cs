using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomGrid
{
    /// <summary>
    /// Section view of the room grid; everything comes from RoomGridListViewModel.
    /// </summary>
    public partial class RoomGridListView : ActivatableUserControl
    {
        public RoomGridListView()
        {
            InitializeComponent();
        }
    }
}
