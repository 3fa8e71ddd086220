// Stand-in for the DevExpress scheduler TimeScale (commercial control): one scale of a timeline.
namespace DevExpress.XtraScheduler
{
    public class TimeScale
    {
        public bool Enabled { get; set; }

        public string DisplayFormat { get; set; }
    }
}
