// Stand-in for the Quirco Prism extensions: base of card (single object editor) view models:
// loads the model on its first activation, saves it (asking the confirmations the server needs,
// in the steps the card builds), and turns service faults into validation, concurrency and error
// handling.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Prism;
using Prism.Commands;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Prism.Navigation
{
    public abstract class CardViewModel<TModel> : ViewModel<TModel>, IActiveAware, INotifyableOperationsStepsBuilder, ICloseableCard
    {
        private readonly bool _loadModelOnActivation;
        private readonly bool _validateModel;
        private bool _isActive;
        private bool _isBusy;
        private bool _isModelLoaded;
        private NamedCommand _cmdSave;
        private NamedCommand _cmdCancel;
        private ObservableCollection<ICommand> _mainCommands;
        private ObservableCollection<ICommand> _contextCommands;
        private ObservableCollection<ICommand> _secondaryCommands;

        /// <summary>
        /// With validateModel the model's own validation errors keep the card from saving.
        /// </summary>
        protected CardViewModel(ITaskManager taskManager, IModalDialogService modalDialogService, bool loadModelOnActivation = false, bool validateModel = false)
        {
            TaskManager = taskManager;
            ModalDialogService = modalDialogService;
            _loadModelOnActivation = loadModelOnActivation;
            _validateModel = validateModel;
        }

        [UiAspect]
        public ITaskManager TaskManager { get; }

        [UiAspect]
        public IModalDialogService ModalDialogService { get; }

        [UiAspect]
        public virtual string DisplayName => Model?.ToString();

        [UiAspect]
        public virtual string Title => DisplayName;

        [UiAspect]
        public virtual bool IsHistorySupported => false;

        [UiAspect]
        public virtual bool AreTagsSupported => false;

        [UiAspect]
        public bool IsModelLoaded
        {
            get { return _isModelLoaded; }
            private set
            {
                _isModelLoaded = value;
                OnPropertyChanged();
            }
        }

        [UiAspect]
        public bool IsBusy
        {
            get { return _isBusy; }
            protected set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Prism activation (the card's view shown or hidden); the name IsActive is left to the
        /// model's flag of the cards that have one.
        /// </summary>
        bool IActiveAware.IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value)
                    return;
                _isActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
                if (value)
                    OnActivated();
                else
                    OnDeactivated();
            }
        }

        public event EventHandler IsActiveChanged;

        /// <summary>
        /// Whether the card is activated (its view shown), for the card itself.
        /// </summary>
        protected bool IsActive => _isActive;

        /// <summary>
        /// Whether the card's view is the one shown now.
        /// </summary>
        [UiAspect]
        public bool IsActiveOnUi => _isActive;

        /// <summary>
        /// Raised after the model was saved.
        /// </summary>
        public event EventHandler Saved;

        /// <summary>
        /// Raised when the card is closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Commands of the card's tool bar; saving and cancelling unless a card says otherwise.
        /// </summary>
        [UiAspect]
        public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = BuildCommands(InitializeMainCommands));

        /// <summary>
        /// Commands of the card's context menu.
        /// </summary>
        [UiAspect]
        public ObservableCollection<ICommand> ContextCommands => _contextCommands ?? (_contextCommands = BuildCommands(InitializeContextCommands));

        [UiAspect]
        public ObservableCollection<ICommand> SecondaryCommands => _secondaryCommands ?? (_secondaryCommands = BuildCommands(InitializeSecondaryCommands));

        private static ObservableCollection<ICommand> BuildCommands(Action<ObservableCollection<ICommand>> initialize)
        {
            var commands = new ObservableCollection<ICommand>();
            initialize(commands);
            return commands;
        }

        protected virtual void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
            mainCommands.Add(CmdSave);
            if (CmdCancel != null)
                mainCommands.Add(CmdCancel);
        }

        protected virtual void InitializeContextCommands(ObservableCollection<ICommand> commands)
        {
        }

        protected virtual void InitializeSecondaryCommands(ObservableCollection<ICommand> commands)
        {
        }

        public virtual NamedCommand CmdSave => _cmdSave ?? (_cmdSave = new NamedCommand(GetCmdSaveTitle(), new DelegateCommand(CmdSaveExecute, CmdSaveCanExecute))
            .WithKind(CommandKind.Save)
            .WithIcon("\uF00C", false)
            .WithDefaultFlag()
            .WithHotKey(Key.S, ModifierKeys.Control));

        public virtual NamedCommand CmdCancel => _cmdCancel ?? (_cmdCancel = new NamedCommand("CmdCancel".Loc(), new DelegateCommand(CmdCancelExecute))
            .WithKind(CommandKind.Cancel));

        protected virtual string GetSaveCommandName()
        {
            return "CmdSave".Loc();
        }

        protected virtual string GetCmdSaveTitle()
        {
            return GetSaveCommandName();
        }

        protected virtual void CmdSaveExecute()
        {
            SaveModel(true);
        }

        protected virtual void CmdCancelExecute()
        {
            Close();
        }

        /// <summary>
        /// Closes the card; unsaved changes are given up only when the user agrees (or with
        /// force). closeParent asks the hosting view to close too.
        /// </summary>
        public virtual void Close(bool force = false, bool closeParent = false)
        {
            if (!force && HasChanges)
            {
                var confirm = new ConfirmDialogViewModel("Unsaved changes".Loc(), "There are unsaved changes. Close without saving?".Loc(), "Close".Loc(), "CmdCancel".Loc());
                if (ModalDialogService.ShowDialog(confirm) != true)
                    return;
            }
            CloseParent = closeParent;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set by the last Close: whether the view hosting the card closes as well.
        /// </summary>
        [UiAspect]
        public bool CloseParent { get; private set; }

        /// <summary>
        /// The signed-in user's right to the permission.
        /// </summary>
        public virtual PermissionEvaluationResult CheckPermission(Permission permission)
        {
            return SecurityContextExtension.CheckPermission(permission, null);
        }

        [UiAspect]
        public override bool HasErrors => base.HasErrors || GetErrorContainers().Any(c => c != this && c.HasErrors)
            || (_validateModel && Model is IDataErrorInfo info && !string.IsNullOrEmpty(info.Error));

        protected virtual bool CmdSaveCanExecute()
        {
            return Model != null && !IsBusy && !HasErrors;
        }

        public override void InvalidateCommands()
        {
            base.InvalidateCommands();
            _cmdSave?.RaiseCanExecuteChanged();
            _cmdCancel?.RaiseCanExecuteChanged();
        }

        protected virtual void OnActivated()
        {
            if (_loadModelOnActivation)
                ReloadModel();
        }

        protected virtual void OnDeactivated()
        {
        }

        protected virtual Operation<TModel> GetLoadOperation()
        {
            throw new NotSupportedException();
        }

        protected virtual Operation<TModel> GetSaveOperation(NotificationContainer confirmations)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads the model through the task manager and shows it; without refresh a model already
        /// loaded is kept.
        /// </summary>
        public virtual void ReloadModel(bool refresh = false)
        {
            if (!refresh && IsModelLoaded)
                return;
            var operation = GetLoadOperation();
            // A card whose model is given to it has nothing to load.
            if (operation == null)
                return;
            IsBusy = true;
            TaskManager.Execute(operation, model =>
            {
                IsBusy = false;
                OnModelLoaded(model);
                FinishInitialization();
            }, ex =>
            {
                IsBusy = false;
                return HandleError(operation, ex);
            });
        }

        /// <summary>
        /// Shows the loaded model: it replaces the card's model, with no changes, and the card
        /// counts as loaded. An override sees the card's model before it calls the base.
        /// </summary>
        protected virtual void OnModelLoaded(TModel model)
        {
            UpdateModel(model);
            HasChanges = false;
            IsModelLoaded = true;
        }

        /// <summary>
        /// Called once the loaded model is shown, for work that needs the whole card ready.
        /// </summary>
        public virtual void FinishInitialization()
        {
            InvalidateCommands();
        }

        /// <summary>
        /// Saves the model through the task manager; the saved model replaces the shown one. The
        /// card is closed after saving unless keepCardOpen.
        /// </summary>
        public virtual void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            Operation<TModel> operation = null;
            IsBusy = true;
            new NotifyableOperationsManager<TModel, object>(TaskManager, ModalDialogService, operationsStepsBuilder: this).ExecuteConfirmableOperationWithNoPayload(confirmations => operation = GetSaveOperation(confirmations), model =>
            {
                IsBusy = false;
                OnModelSaved(model);
                successCallback?.Invoke();
                if (!keepCardOpen)
                    Close(true);
            }, ex =>
            {
                IsBusy = false;
                return HandleError(operation, ex);
            });
        }

        /// <summary>
        /// Whether the card stays open after the save in progress; a card that saves by itself
        /// keeps it here for its save callback.
        /// </summary>
        protected bool KeepCardOpenOnSave { get; set; }

        /// <summary>
        /// A save a card started on its own (outside SaveModel) is running.
        /// </summary>
        protected bool SaveInProgress { get; set; }

        /// <summary>
        /// Runs an operation the server may answer with questions: the operation is built again
        /// with the user's answers until it succeeds or the user cancels.
        /// </summary>
        protected void ExecuteConfirmableOperation<TResult>(Func<NotificationContainer, Operation<TResult>> operationBuilder, Action<TResult> onSuccess, Func<Exception, bool> onError = null)
        {
            new NotifyableOperationsManager<TResult, object>(TaskManager, ModalDialogService, operationsStepsBuilder: this).ExecuteConfirmableOperationWithNoPayload(operationBuilder, onSuccess, onError);
        }

        /// <summary>
        /// As ExecuteConfirmableOperation; a validation fault carries the model as the server holds
        /// it, which the card then shows.
        /// </summary>
        protected void ExecuteConfirmableOperationWithModelUpdateOnError(Func<NotificationContainer<TModel>, Operation<TModel>> operationBuilder, Action<TModel> onSuccess, Func<Exception, bool> onError = null)
        {
            new NotifyableOperationsManager<TModel>(TaskManager, ModalDialogService, operationsStepsBuilder: this).ExecuteConfirmableOperation(operationBuilder, onSuccess, ex =>
            {
                var validation = ex as FaultException<ValidationFault<TModel>>;
                if (validation?.Detail.Entities != null && validation.Detail.Entities.Count > 0)
                {
                    UpdateModel(validation.Detail.Entities[0]);
                    return true;
                }
                return onError?.Invoke(ex) ?? false;
            });
        }

        /// <summary>
        /// Shows the model as the server holds it now; a card with unsaved changes keeps them.
        /// </summary>
        public void MergeModelFromServer()
        {
            if (!HasChanges)
                ReloadModel(true);
        }

        /// <summary>
        /// Builds the command lists again, as they follow the model (for example its possible
        /// states), and asks again which commands can run.
        /// </summary>
        public virtual void UpdateCommands()
        {
            _mainCommands = null;
            _contextCommands = null;
            _secondaryCommands = null;
            OnPropertyChanged(nameof(MainCommands));
            OnPropertyChanged(nameof(ContextCommands));
            OnPropertyChanged(nameof(SecondaryCommands));
            InvalidateCommands();
        }

        /// <summary>
        /// The Ctrl key is held, asking a command to go on in another way (for example to keep the
        /// card open).
        /// </summary>
        protected bool IsModifierActive => (Keyboard.Modifiers & ModifierKeys.Control) != 0;

        /// <summary>
        /// The step shown for a question the server asks while saving; null leaves it to the plain
        /// confirmation step.
        /// </summary>
        public virtual NotificationsWizardStepViewModel GetStep(Infrastructure.Confirmations.Notification notification, NotificationContainer notificationContainer, object extraData = null)
        {
            return null;
        }

        protected virtual void OnModelSaved(TModel model)
        {
            UpdateModel(model);
            HasChanges = false;
            InvalidateCommands();
            Saved?.Invoke(this, EventArgs.Empty);
        }

        private bool HandleError(Operation operation, Exception ex)
        {
            var validation = ex as FaultException<ValidationFault<TModel>>;
            if (validation != null)
            {
                OnValidationError(operation, validation);
                return true;
            }
            var concurrency = ex as FaultException<ConcurrencyViolation<TModel>>;
            if (concurrency != null)
            {
                OnConcurrencyError(concurrency.Detail);
                return true;
            }
            return OnError(operation, ex);
        }

        /// <summary>
        /// Returns true when the error was handled.
        /// </summary>
        public virtual bool OnError(Operation operation, Exception ex)
        {
            return false;
        }

        /// <summary>
        /// The entity sent back with the fault carries the server's validation state.
        /// </summary>
        protected virtual void OnValidationError(Operation operation, FaultException<ValidationFault<TModel>> validationError)
        {
            var entities = validationError.Detail.Entities;
            if (entities != null && entities.Count > 0)
                UpdateModel(entities[0]);
        }

        /// <summary>
        /// The server's merged model is shown so the user can check it and save again.
        /// </summary>
        protected virtual void OnConcurrencyError(ConcurrencyViolation<TModel> concurrencyViolation)
        {
            if (concurrencyViolation.Entity != null)
                UpdateModel(concurrencyViolation.Entity);
        }
    }
}
