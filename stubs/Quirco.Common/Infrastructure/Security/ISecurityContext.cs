// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.Security): the security context handed to data contexts.
namespace Quirco.Common.Infrastructure.Security
{
    public interface ISecurityContext
    {
    }
}
