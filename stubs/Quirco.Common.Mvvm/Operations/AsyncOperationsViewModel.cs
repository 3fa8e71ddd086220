// Stand-in for the Quirco MVVM framework: bindable list of the running operations.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Mvvm.Operations
{
    public class AsyncOperationsViewModel : ViewModel, IAsyncOperationsInfo
    {
        public ObservableCollection<Operation> Operations { get; } = new ObservableCollection<Operation>();

        public bool IsBusy => Operations.Any();

        public bool IsBlocked => Operations.Any(o => o.IsBlocking);

        /// <summary>
        /// Name of the latest operation still running.
        /// </summary>
        public string CurrentOperationName => Operations.LastOrDefault()?.Name;

        public void Started(Operation operation)
        {
            OnUiThread(() => Operations.Add(operation));
        }

        public void Finished(Operation operation)
        {
            OnUiThread(() => Operations.Remove(operation));
        }

        private void OnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action(() => OnUiThread(action)));
                return;
            }
            action();
            OnPropertyChanged(nameof(IsBusy));
            OnPropertyChanged(nameof(IsBlocked));
            OnPropertyChanged(nameof(CurrentOperationName));
        }
    }
}
