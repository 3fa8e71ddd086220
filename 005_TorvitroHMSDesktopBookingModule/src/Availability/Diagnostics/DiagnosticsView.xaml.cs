/*
 * Code-behind for the diagnostics card view; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics
{
    /// <summary>
    /// Логика взаимодействия для DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : CardUserControl
    {
        public DiagnosticsView()
        {
            InitializeComponent();
        }        
    }
}
