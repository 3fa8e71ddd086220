/*
 * Shows one server module section. The card's load operation fetches the section by module id, and
 * CmdExecute sends a chosen command for that module to the server. The returned section is kept in
 * CommandResult, and a failed command goes to OnError.
 */
using Prism.Commands;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Modules
{
    /// <summary>
    /// Раздел серверного модуля: загружает его описание с сервера и выполняет его команды
    /// </summary>
    public class InfrastructureModuleViewModel : CardViewModel<InfrastructureSection>
    {
        private readonly ModuleDescription _module;
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private InfrastructureSection _commandResult;
        private DelegateCommand<InfrastructureCommand> _cmdExecute;

        public InfrastructureModuleViewModel(ModuleDescription module, ITaskManager taskManager, IModalDialogService modalDialogService, IInfrastructureServiceAsync infrastructureService)
            : base(taskManager, modalDialogService, true)
        {
            _module = module;
            _infrastructureService = infrastructureService;
        }

        public override string DisplayName => _module.Title;

        /// <summary>
        /// Ответ сервера на последнюю выполненную команду
        /// </summary>
        public InfrastructureSection CommandResult
        {
            get { return _commandResult; }
            private set
            {
                _commandResult = value;
                OnPropertyChanged(nameof(CommandResult));
            }
        }

        /// <summary>
        /// A null command cannot execute, so CmdExecuteExecute always gets a command.
        /// </summary>
        public DelegateCommand<InfrastructureCommand> CmdExecute => _cmdExecute ?? (_cmdExecute = new DelegateCommand<InfrastructureCommand>(CmdExecuteExecute, c => c != null));

        private void CmdExecuteExecute(InfrastructureCommand command)
        {
            // The command's own text names the operation. Each answer replaces CommandResult, so
            // only the latest one is kept.
            TaskManager.Execute(new Operation<InfrastructureSection>(command.ToString(), _infrastructureService.ExecuteInfrastructureCommandAsync(_module.Id, command), true),
                result => CommandResult = result, ex => OnError(null, ex));
        }

        protected override Operation<InfrastructureSection> GetLoadOperation()
        {
            // The progress text is the localized label followed by a space and the module title.
            return new Operation<InfrastructureSection>("Loading the module".Loc() + " " + _module.Title, _infrastructureService.GetInfrastructureSectionAsync(_module.Id));
        }
    }
}
