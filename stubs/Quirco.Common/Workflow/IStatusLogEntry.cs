// Stand-in for the Quirco framework (Quirco.Common): one recorded status change of a workflow object.
using System;

namespace Quirco.Common.Workflow
{
    public interface IStatusLogEntry
    {
        string PreviousStatus { get; }

        string NewStatus { get; }

        DateTime CreatedDate { get; }

        long? CreatedUserId { get; }
    }
}
