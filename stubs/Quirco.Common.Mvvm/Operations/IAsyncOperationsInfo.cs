// Stand-in for the Quirco MVVM framework: told when operations start and finish, for busy
// indicators.
using Quirco.Common.Infrastructure.Operations;

namespace Quirco.Common.Mvvm.Operations
{
    public interface IAsyncOperationsInfo
    {
        void Started(Operation operation);

        void Finished(Operation operation);
    }
}
