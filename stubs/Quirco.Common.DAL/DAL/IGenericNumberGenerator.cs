// Stand-in for the Quirco framework (Quirco.Common.DAL): the service that hands out generic numbers to new entities.
namespace Quirco.Common.DAL
{
    public interface IGenericNumberGenerator
    {
    }
}
