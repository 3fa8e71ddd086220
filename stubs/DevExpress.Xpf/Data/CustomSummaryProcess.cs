// Stand-in for the DevExpress CustomSummaryProcess (commercial control): the step of a custom summary.
namespace DevExpress.Data
{
    public enum CustomSummaryProcess
    {
        Start,
        Calculate,
        Finalize
    }
}
