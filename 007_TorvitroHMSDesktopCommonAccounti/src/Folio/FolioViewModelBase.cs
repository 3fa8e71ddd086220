using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// Folio of an owner (booking, profile, group), independent of the owner's type.
    /// </summary>
    public abstract class FolioViewModel : ContextAwareViewModel<Entities.Folio>, IHasCommands
    {
        protected FolioViewModel(IFolioOwnerViewModel<FolioViewModel> owner, ViewModelContext context, IFolioServiceAsync folioService,
            IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory)
            : base(context)
        {
            Owner = owner;
            FolioService = folioService;
            ReportFactory = reportFactory;
            PaymentProcessorFactory = paymentProcessorFactory;
        }

        public IFolioOwnerViewModel<FolioViewModel> Owner { get; }

        public IFolioServiceAsync FolioService { get; }

        protected IReportFactory ReportFactory { get; }

        protected PaymentProcessorFactory PaymentProcessorFactory { get; }

        private ObservableCollection<ICommand> _commands;

        public ObservableCollection<ICommand> Commands
        {
            get
            {
                if (_commands == null)
                {
                    _commands = new ObservableCollection<ICommand>();
                    InitializeCommands(_commands);
                }
                return _commands;
            }
        }

        protected virtual void InitializeCommands(ObservableCollection<ICommand> commands)
        {
        }
    }
}
