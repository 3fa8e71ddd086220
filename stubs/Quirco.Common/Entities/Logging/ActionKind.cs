// Stand-in for the Quirco framework (Quirco.Common): what was done to a logged entity.
namespace Quirco.Common.Entities.Logging
{
    public enum ActionKind
    {
        Create,
        Update,
        Delete
    }
}
