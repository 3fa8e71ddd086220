// Stand-in for the Quirco framework (Quirco.Common): a reference entry that has only a name.
using Quirco.Common.EF;

namespace Quirco.Common.Entities.Dictionaries
{
    public interface ISimpleDictionaryEntity : IEntity<long>
    {
        string Name { get; set; }
    }
}
