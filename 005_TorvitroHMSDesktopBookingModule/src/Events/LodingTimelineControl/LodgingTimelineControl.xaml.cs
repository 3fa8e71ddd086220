/*
 * Forwards the scheduler's selection changes from this WPF control to the view model held in its
 * DataContext.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Events.LodingTimelineControl
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for LodgingTimelineControl.xaml
  /// </summary>
  public partial class LodgingTimelineControl : UserControl
  {
    private LodgingTimelineControlViewModel ViewModel => (LodgingTimelineControlViewModel)DataContext;

    public LodgingTimelineControl()
    {
      InitializeComponent();
    }

    private void Scheduler_OnSelectionChanged(object sender, BookingScheduler.SelectionChangedEventArgs e)
    {
      // A null DataContext casts to null, so the event is dropped; a DataContext of another type
      // makes the cast throw.
      this.ViewModel?.FireSelectionChanged(e);
    }
  }
}
