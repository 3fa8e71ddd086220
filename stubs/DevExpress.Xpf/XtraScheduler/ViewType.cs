// Stand-in for the DevExpress scheduler ViewType (commercial control): the kinds of scheduler view.
namespace DevExpress.XtraScheduler
{
    public enum ViewType
    {
        Day,
        WorkWeek,
        Week,
        Month,
        Timeline
    }
}
