// Stand-in for the Quirco framework (Quirco.Common): one recorded status change of a workflow object.

namespace Quirco.Common.Workflow
{
    public interface IStatusLogEntry
    {
        string PreviousStatus { get; }

        string NewStatus { get; }
    }
}
