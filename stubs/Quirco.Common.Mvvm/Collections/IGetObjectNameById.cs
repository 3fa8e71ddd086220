// Stand-in for the Quirco MVVM framework: a reference list that names its entries by id.
namespace Quirco.Common.Mvvm.Collections
{
    public interface IGetObjectNameById
    {
        string GetObjectNameById(long? id);
    }
}
