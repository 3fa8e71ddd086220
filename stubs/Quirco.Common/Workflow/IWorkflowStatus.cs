// Stand-in for the Quirco framework (Quirco.Common): a status of a workflow object, stored by its code.
namespace Quirco.Common.Workflow
{
    public interface IWorkflowStatus
    {
        string Code { get; }

        /// <summary>The status of the same kind that has the given code.</summary>
        IWorkflowStatus Parse(string code);
    }
}
