// Stand-in for the Quirco MVVM framework: the operations running now, for busy indicators.
using System.Collections.ObjectModel;
using Quirco.Common.Infrastructure.Operations;

namespace Quirco.Common.Mvvm.Operations
{
    public interface IAsyncOperationsInfo
    {
        ObservableCollection<Operation> Operations { get; }

        bool IsBusy { get; }

        /// <summary>
        /// True while a blocking operation runs.
        /// </summary>
        bool IsBlocked { get; }

        void Started(Operation operation);

        void Finished(Operation operation);
    }
}
