// Stand-in for the Quirco common library: something known by a short code.
namespace Quirco.Common.Entities
{
    public interface IHasCode
    {
        string Code { get; }
    }
}
