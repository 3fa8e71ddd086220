// Stand-in for the DevExpress WPF SchedulerControl (commercial control): a scheduler showing its
// resources from FirstVisibleResourceIndex on. It draws no appointments.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Scheduler
{
    public class SchedulerControl : Control
    {
        public SchedulerControl()
        {
            ResourceItems = new ObservableCollection<object>();
        }

        public ObservableCollection<object> ResourceItems { get; }

        public int FirstVisibleResourceIndex { get; set; }
    }
}
