/*
 * Base for entity edit cards. The inherited card logic loads and saves the model, and this class
 * adds tags, audit fields, history browsing, copy and paste of the model as JSON, printable forms,
 * anchor navigation and error notifications. History browsing puts a past version into the card
 * through UpdateModel and keeps the live model in _originalModel. Saving stays disabled until
 * ResetToCurrentModel restores it. OnModelUpdated runs after every model swap and refreshes
 * identity listeners, the print and history commands and the history view. History needs
 * WithInfrastructureService to be called first; without that service History stays null and the
 * history command cannot run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.HiLevelLog;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Newtonsoft.Json;
using Prism.Events;
using Quirco.Common.EF;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Mvvm.ViewModels.Events;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    using Prism.Commands;

    /// <summary>
    /// TModel must be an entity with a long Id; an Id of 0 marks a record not yet saved, both for
    /// printing and for Identity.
    /// </summary>
    public abstract class EntityCardViewModel<TModel> : CardViewModel<TModel>, IHistoryAwareViewModel, IEntityCardViewModel, IPrintableFormsSupported, IHasIdentity
        where TModel : IEntity<long>
    {
        /// <summary>
        /// Set through WithInfrastructureService; creating History and enabling CmdShowHistory both
        /// require it to be non-null.
        /// </summary>
        protected IInfrastructureServiceAsync InfrastructureService;

        private NamedCommand _cmdShowHistory;
        /// <summary>
        /// Live model set aside while a past version from the change log is displayed; while it is
        /// set, CmdSaveCanExecute returns false.
        /// </summary>
        private TModel _originalModel;
        private TagsViewModel _tags;
        private TorvitroEntityViewModel<TorvitroEntity> _changesViewModel;
        private ICommand _cmdCopyModel;
        private ICommand _cmdPasteModel;
        private ChangeLogItemViewModel _historyEntry;
        private DelegateCommand<PrintableFormViewModel> _cmdPrintForm;

        /// <summary>
        /// Settings for copying: TypeNameHandling.All writes type names and
        /// PreserveReferencesHandling.Objects writes reference ids, so shared objects and loops
        /// survive the round trip; null values are left out.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            TypeNameHandling = TypeNameHandling.All,
        };

        public ViewModelContext Context { get; }

        protected EntityCardViewModel(ViewModelContext context, bool loadModelOnActivation = false)
            : base(context.TaskManager, context.ModalDialogService, loadModelOnActivation)
        {
            Context = context;
        }

        protected override void OnModelSaved(TModel model)
        {
            base.OnModelSaved(model);
            // Drops the history view after a save, so the History getter builds a fresh one for
            // the saved model on next access.
            History = null;
        }

        [Browsable(false)]
        public DictionaryRegistry Dictionaries => Context.Dictionaries;

        public override bool IsHistorySupported => true;

        public override bool AreTagsSupported
        {
            get
            {
                // Tags are offered only when the model implements IHasTagsEntity and at least one
                // tag group exists; the first check comes first because Tags is null when it
                // fails.
                return EntityWithTags != null && Tags.TagGroups.Any();
            }
        }

        /// <summary>
        /// Private его сделали, а нужен-то virtual, наследники хотят его переопределять
        /// </summary>
        public virtual IHasTagsEntity EntityWithTags
        {
            get { return Model as IHasTagsEntity; }
        }

        /// <summary>
        /// Нужно для подмены в наследниках (например, в цене возвращается не PriceCorrection, а Employee)
        /// </summary>
        protected virtual object GetMainModel()
        {
            return Model;
        }

        [ChildViewModel(CleaningType = ViewModelCleaningType.Tree, TrackInChangesAndErrorTracker = false)]
        public TagsViewModel Tags
        {
            get
            {
                // Built lazily once per card and subscribed to tag changes; a later model swap
                // does not rebuild it unless Tags is reassigned.
                if (_tags == null && EntityWithTags != null)
                {
                    _tags = new TagsViewModel(Dictionaries, EntityWithTags, Context.SecurityContext);
                    _tags.TagsChanged += TagsOnTagsChanged;
                }
                return _tags;
            }
            set
            {
                // Unsubscribes the old view before replacing it; the new value is not subscribed
                // here, so a view assigned through the setter does not raise SerializedTags.
                if (_tags != null)
                    _tags.TagsChanged -= TagsOnTagsChanged;
                _tags = value;
            }
        }

        /// <summary>
        /// Является ли новой записью
        /// </summary>
        public bool IsNew => Model.IsNew;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public TorvitroEntityViewModel<TorvitroEntity> ChangesViewModel
        {
            get
            {
                // Uses GetMainModel rather than Model so subclasses can show audit fields of
                // another entity; the view is created on the first access that finds a
                // TorvitroEntity and then keeps that model.
                var m = GetMainModel() as TorvitroEntity;
                if (_changesViewModel == null && m != null)
                {
                    _changesViewModel = new TorvitroEntityViewModel<TorvitroEntity>(Context);
                    _changesViewModel.UpdateModel(m);
                }

                return _changesViewModel;
            }
        }

        public ICommand CmdCopyModel => _cmdCopyModel ??
                                               (_cmdCopyModel = new DelegateCommand(CmdCopyModelExecute));
        public ICommand CmdPasteModel => _cmdPasteModel ??
                                               (_cmdPasteModel = new DelegateCommand(CmdPasteModelExecute));

        private void CmdCopyModelExecute()
        {
            // Serializes the whole model, including type names, to the clipboard as Unicode text.
            Clipboard.SetData(DataFormats.UnicodeText,
                JsonConvert.SerializeObject(Model, Formatting.Indented, JsonSettings));
            Context.NotificationsManager.Show(NotificationLevel.Success, Loc("The model has been copied"),
                Loc("The model has been successfully copied to the clipboard"));
        }

        private void CmdPasteModelExecute()
        {
            var jsonModel = (string)Clipboard.GetData(DataFormats.UnicodeText);
            // Same settings as copying except TypeNameHandling.None, so object types come from the
            // declared property types of TModel and not from type names in the text.
            var pasteSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = JsonSettings.ReferenceLoopHandling,
                PreserveReferencesHandling = JsonSettings.PreserveReferencesHandling,
                NullValueHandling = JsonSettings.NullValueHandling,
                MissingMemberHandling = JsonSettings.MissingMemberHandling,
                TypeNameHandling = TypeNameHandling.None,
            };
            // Goes through UpdateModel, so OnModelUpdated refreshes the commands and history just
            // as for any other model swap.
            UpdateModel(JsonConvert.DeserializeObject<TModel>(jsonModel, pasteSettings));
            Context.NotificationsManager.Show(NotificationLevel.Warn, Loc("The model has been restored"), Loc("The model has been successfully restored from the clipboard. Do not try to save the card with the restored model!"));
            // HasErrors is checked after the swap, and all tracked errors are listed in one
            // notification.
            if (HasErrors)
                Context.NotificationsManager.Show(NotificationLevel.Error, Loc("ValidationErrors"),
                    Loc("There are validation errors") + ":\n" + string.Join("\n", ChangesAndErrorsTracker.AllErrors));
        }

        #region Prism.DelegateCommands

        /// <summary>
        /// Toggles history mode; OnModelUpdated asks this command to re-evaluate whether it can
        /// run.
        /// </summary>
        public NamedCommand CmdShowHistory => _cmdShowHistory ??
                                                   (_cmdShowHistory = new NamedCommand(Loc("History"), new DelegateCommand(CmdShowHistoryExecute, CmdShowHistoryCanExecute))
                                                   .WithToolTip(Loc("Show the history of chages")).WithIcon("\uf1da"));

        #endregion

        public DelegateCommand<PrintableFormViewModel> CmdPrintForm => _cmdPrintForm ??
                                                               (_cmdPrintForm = new DelegateCommand<PrintableFormViewModel>(CmdPrintFormExecute));

        private void CmdPrintFormExecute(PrintableFormViewModel formToPrint)
        {
            // Subclasses supply the DTO; the base returns null, which leads to the unknown-type
            // error notification below.
            var printableFormDto = TryCreatePrintableFormDto(formToPrint);

            if (printableFormDto != null)
            {
                // An Id of 0 is sent as null because the record is unsaved; for example Id 42 is
                // sent as "42". Session is filled only for models implementing IHasSession.
                printableFormDto.PrintFormRequest = new PrintFormRequest { EntityTypeFullName = Model.GetType().FullName, Id = Model.Id==0?null:Model.Id.ToString(),Session = (Model as IHasSession)?.SessionId.ToString()};
                printableFormDto.PrintForm();
                return;
            }

            Context.NotificationsManager.Show(NotificationLevel.Error, Loc("Printing error"), Loc("It is impossible to print the form") + " \"" + formToPrint.Name + "\", " + Loc("Unknown type"));
        }

        protected virtual PrintableFormDto TryCreatePrintableFormDto(PrintableFormViewModel formToPrint)
        {
            return null;
        }

        public List<PrintableFormViewModel> AvailablePrintableForms
        {
            get
            {
                var availableDtoTypes = GetAvailablePrintableFormDtoTypes().ToList();
                // Keeps active forms whose DTO type this card supports and that belong to the
                // current property; the types are put into a list once so the filter does not
                // re-run the iterator for each form.
                return Context.Dictionaries.PrintableForm.GetAllActive().Where(f => availableDtoTypes.Contains(f.DtoType) && f.PropertyId == Context.CurrentProperty.Id).ToList();
            }
        }

        protected virtual IEnumerable<PrintableFormDtoType> GetAvailablePrintableFormDtoTypes()
        {
            // The base supports no DTO types, so AvailablePrintableForms is empty and
            // IsPrintableFormsSupported is false unless a subclass overrides this.
            yield break;
        }

        [Display(Name = "Id", GroupName = "Служебные", Order = 100)]
        public long Id => Model.Id;

        [UiAspect]
        public ChangeLogItemViewModel HistoryEntry
        {
            get { return _historyEntry; }
            set
            {
                _historyEntry = value;
                OnPropertyChanged("HistoryEntry");
                InvalidateCommands();
            }
        }

        public void ShowChangeLogItem(ChangeLogItemViewModel item)
        {
            HistoryEntry = item;
            if (item == null)
                return;

            // Stores the live model only when the first past entry is shown, so after stepping
            // through several entries a reset still returns to the loaded state.
            if (Equals(_originalModel, default(TModel)))
                _originalModel = Model;
            try
            {
                // Rebuilds a TModel from the stored change-log entity. On failure the current
                // model stays in place and the full exception text is shown; _originalModel is
                // already set at that point, so save stays blocked.
                TModel model = item.Model.GetEntity<TModel>();
                UpdateModel(model);
                // _originalModel is set by now, so this makes save show as disabled.
                CmdSave.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, Loc("History error"),
                    Loc("An error occurred while trying to restore state of the object") + ":\n" + ex);
            }
        }

        /// <summary>
        /// Сбрасывает отображаемую модель в последнее состояние из базы данных
        /// </summary>
        public void ResetToCurrentModel()
        {
            HistoryEntry = null;
            // HistoryEntry is always cleared, but there is nothing to restore if no past entry was
            // applied.
            if (_originalModel == null)
                return;
            UpdateModel(_originalModel);
            // Clearing it lets CmdSaveCanExecute allow saving again.
            _originalModel = default(TModel);
            CmdSave.RaiseCanExecuteChanged();
        }

        public void TryNavigateToAnchor(string anchorName)
        {
            // The anchor is stored as well as published, so it can still be read after the event
            // has fired.
            AnchorToNavigate = anchorName;
            EventAggregator.GetEvent<AnchorNavigationEvent>().Publish(anchorName);
        }

        public string AnchorToNavigate { get; set; }

        public EntityCardViewModel<TModel> WithInfrastructureService(IInfrastructureServiceAsync infrastructureService)
        {
            // Call this before using History or CmdShowHistory; it returns the card so the call
            // can be chained after construction.
            InfrastructureService = infrastructureService;
            return this;
        }

        private void TagsOnTagsChanged(object sender, EventArgs eventArgs)
        {
            // Signals that SerializedTags changed whenever the tags view reports a change.
            OnPropertyChanged("SerializedTags");
        }

        protected virtual void CmdShowHistoryExecute()
        {
            // Flips history mode; if History is null because there is no service, nothing happens.
            if (History != null)
                History.HistoryModeActive = !History.HistoryModeActive;
        }

        protected virtual bool CmdShowHistoryCanExecute()
        {
            // Disabled for unsaved records, without a service, and while history mode is already
            // on; the service check comes before History is read, because History is null without
            // a service.
            return !IsNew && InfrastructureService != null && !History.HistoryModeActive;
        }

        protected override bool CmdSaveCanExecute()
        {
            // Blocks saving while a past version is displayed.
            return base.CmdSaveCanExecute() && _originalModel == null;
        }

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();
            // A model swap can change the identity, for example when a new record gets an Id, so
            // listeners are notified each time.
            OnIdentityChanged?.Invoke(this, EventArgs.Empty);
            CmdPrintForm.RaiseCanExecuteChanged();
            CmdShowHistory.RaiseCanExecuteChanged();
            // History follows the new model only outside history mode, so showing a past entry
            // does not switch the history list to that entry.
            if (History != null && !History.HistoryModeActive)
                History.ParentModelChanged(Model);
        }

        public override bool OnError(Operation operation, Exception ex)
        {
            // Tries the base handling first, then the context's global handler; any remaining
            // error is shown and reported as handled, so this method never returns false.
            var wasHandled = base.OnError(operation, ex);
            if (wasHandled)
                return wasHandled;

            if (Context.ExceptionHandler(ex))
                return true;

            Context.NotificationsManager.Show(NotificationLevel.Error, Loc("Error"),
                operation == null
                    ? Loc("An operation was finished with an unknown error") + ":\n" + ex.Message
                    : Loc("Operation") + " '" + operation.Name + "' " + Loc("was finished with an unknown error") +
                      ":\n" + ex.Message);
            return true;
        }

        protected override void OnValidationError(Operation operation, FaultException<ValidationFault<TModel>> validationError)
        {
            // Only important faults or confirmation requests get a notification here, using the
            // summary when there is one and otherwise the message; the base handling runs in every
            // case.
            if (validationError.Detail.Important || validationError.Detail.FaultKind == KnownFaultType.OperationConfirmation)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, Loc("ValidationError"),
                    validationError.Detail.ValidationErrorSummary ?? validationError.Detail.Message);
            }
            base.OnValidationError(operation, validationError);
        }

        private EventAggregator _eventAggregator;

        /// <summary>
        /// Created lazily for each card, so anchor events published here reach only subscribers of
        /// this card's aggregator.
        /// </summary>
        public EventAggregator EventAggregator => _eventAggregator ?? (_eventAggregator = new EventAggregator());

        protected override void OnConcurrencyError(ConcurrencyViolation<TModel> concurrencyViolation)
        {
            // The general text is replaced by one naming the user and the date only when both are
            // known.
            var description = Loc("From the moment of last load the object has been chaged by another user. The system tried to merge changes, check the result and try again");
            if (concurrencyViolation.ModifiedByUser != null)
            {
                if (concurrencyViolation.ModifiedDate.HasValue)
                    description =
                        $"{Loc("From the moment of last load the object has been chaged by another user")} {concurrencyViolation.ModifiedByUser} ({concurrencyViolation.ModifiedDate}). {Loc("The system tried to make an automatic merge, check the result and save it again")}";
            }

            new Notification(Context.NotificationsManager, NotificationLevel.Warn, Loc("Version conflict"), description, true).Show();

            base.OnConcurrencyError(concurrencyViolation);
        }

        /// <summary>
        /// Queries the dictionaries again each time it is read.
        /// </summary>
        public bool IsPrintableFormsSupported => AvailablePrintableForms.Any();

        [UiAspect]
        public EntityHistoryViewModel History
        {
            get
            {
                // Created with the current Model on the first access after a service is set;
                // OnModelSaved clears it so it is rebuilt.
                if (_history == null && InfrastructureService != null)
                    _history = new EntityHistoryViewModel(this, Context, InfrastructureService, Model);
                return _history;
            }
            set
            {
                _history = value;
                OnPropertyChanged("History");
            }
        }

        /// <summary>
        /// Created once from the Id at first access after the record has an Id; while the Id is
        /// still zero it is built anew on each access.
        /// </summary>
        public virtual Identity Identity => Model.Id == 0
            ? new Identity(typeof(TModel).Name, Model.Id.ToString())
            : _identity ?? (_identity = new Identity(typeof(TModel).Name, Model.Id.ToString()));

        public event EventHandler<EventArgs> OnIdentityChanged;
        private EntityHistoryViewModel _history;
        private Identity _identity;

        /// <summary>
        /// Base cards expose no alternate identity.
        /// </summary>
        public virtual Identity AlternateIdentity => null;
    }

    /// <summary>
    /// Exposes the created and modified dates and users of a TorvitroEntity; ChangesViewModel uses
    /// it to show audit fields.
    /// </summary>
    public class TorvitroEntityViewModel<T> : ContextAwareViewModel<T> where T : TorvitroEntity
    {
        public TorvitroEntityViewModel(ViewModelContext context) : base(context)
        {
        }

        public DateTime CreatedDate
        {
            get { return Model.CreatedDate; }
            set
            {
                // Unchanged values return early so no redundant change notification is raised.
                if (Model.CreatedDate == value)
                    return;
                Model.CreatedDate = value;
                OnPropertyChanged("CreatedDate");
            }
        }

        public DateTime ModifiedDate
        {
            get { return Model.ModifiedDate; }
            set
            {
                if (Model.ModifiedDate == value)
                    return;
                Model.ModifiedDate = value;
                OnPropertyChanged("ModifiedDate");
            }
        }

        public UserViewModel CreatedUser
        {
            // Looks up the user in the dictionary by the nullable id stored on the model.
            get { return Dictionaries.User.Get(Model.CreatedUserId); }
            set
            {
                // A null value always clears the id and raises a notification, even if the id was
                // already null.
                if (value != null && value.Id == Model.CreatedUserId)
                    return;
                Model.CreatedUserId = value?.Model.Id;
                OnPropertyChanged("CreatedUser");
            }
        }

        public UserViewModel ModifiedUser
        {
            get { return Dictionaries.User.Get(Model.ModifiedUserId); }
            set
            {
                if (value != null && value.Id == Model.ModifiedUserId)
                    return;
                Model.ModifiedUserId = value?.Model.Id;
                OnPropertyChanged("ModifiedUser");
            }
        }
    }
}
