// Stand-in for the DevExpress WPF scheduler TimelineView (commercial control): the timeline's
// time scales and how many intervals it shows.
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.XtraScheduler;

namespace DevExpress.Xpf.Scheduler
{
    public class TimelineView : DependencyObject
    {
        public TimelineView()
        {
            Scales = new ObservableCollection<TimeScale>();
        }

        public ObservableCollection<TimeScale> Scales { get; }

        public int IntervalCount { get; set; }
    }
}
