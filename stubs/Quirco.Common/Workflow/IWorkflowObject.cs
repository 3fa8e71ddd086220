// Stand-in for the Quirco framework (Quirco.Common): an object that moves through workflow statuses.
namespace Quirco.Common.Workflow
{
    public interface IWorkflowObject
    {
        IWorkflowStatus WorkflowStatus { get; set; }
    }
}
