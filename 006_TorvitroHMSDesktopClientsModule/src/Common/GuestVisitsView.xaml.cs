/*
 * WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    /// <summary>
    /// Логика взаимодействия для GuestVisitsView.xaml
    /// </summary>
    public partial class GuestVisitsView : UserControl
    {
        public GuestVisitsView()
        {
            // Builds the XAML-defined elements; named elements are null before this call.
            InitializeComponent();
        }
    }
}
