// Stand-in for the Quirco framework (Quirco.Common): a reference entry with a code and a name.
namespace Quirco.Common.Entities.Dictionaries
{
    public interface IDictionaryEntity : ISimpleDictionaryEntity
    {
        string Code { get; set; }

        string SystemCode { get; set; }
    }
}
