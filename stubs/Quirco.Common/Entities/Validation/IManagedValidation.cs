// Stand-in for the Quirco framework (Quirco.Common): marks objects whose required fields are set by
// the administrator (see ManagedRequirementFieldAttribute).
namespace Quirco.Common.Entities.Validation
{
    public interface IManagedValidation
    {
    }
}
