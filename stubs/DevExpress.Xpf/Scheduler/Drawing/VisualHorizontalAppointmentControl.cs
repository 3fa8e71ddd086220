// Stand-in for the DevExpress WPF scheduler's VisualHorizontalAppointmentControl (commercial
// control): the element an appointment is drawn in, with what it shows.
using System.Windows.Controls;

namespace DevExpress.Xpf.Scheduler.Drawing
{
    public class VisualHorizontalAppointmentControl : ContentControl
    {
        public VisualAppointmentViewInfo ViewInfo { get; set; }
    }
}
