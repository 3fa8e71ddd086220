// Stand-in for the DevExpress WPF scheduler's VisualAppointmentViewInfo (commercial control): the
// object a drawn appointment stands for.
namespace DevExpress.Xpf.Scheduler.Drawing
{
    public class VisualAppointmentViewInfo
    {
        public object CustomViewInfo { get; set; }
    }
}
