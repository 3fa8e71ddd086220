/*
 * Code-behind whose constructor only calls InitializeComponent, which builds the read-only room
 * details layout declared in XAML.
 */
using System.Windows.Controls;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomDetailsReadOnly
{
    /// <summary>
    /// Interaction logic for RoomDetailsReadOnlyView.xaml
    /// </summary>
    public partial class RoomDetailsReadOnlyView
    {
        public RoomDetailsReadOnlyView()
        {
            InitializeComponent();
        }
    }
}
