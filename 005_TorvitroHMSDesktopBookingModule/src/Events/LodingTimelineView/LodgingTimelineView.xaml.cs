/*
 * Code-behind for the hall timeline view: it builds the XAML content and binds it to the
 * LodgingTimelineViewModel passed to the constructor.
 */
using System.Windows.Controls;
using Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl;

namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineView
{
    /// <summary>
    /// Логика взаимодействия для LodgingTimelineView.xaml
    /// </summary>
    public partial class LodgingTimelineView : UserControl
    {
        public LodgingTimelineView(LodgingTimelineViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
