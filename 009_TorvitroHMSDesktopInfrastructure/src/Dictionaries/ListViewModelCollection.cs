/*
 * Keeps a grid-bound list of TViewModel wrappers over TModel entities and drives it through load,
 * edit, save and delete. GetAllTask and SaveTask are supplied by subclasses and run through
 * Context.TaskManager. A load goes through OnDataLoaded, which replaces the contents between the
 * tracking behaviour's before and after hooks. A save calls OnBeforeSave, then SaveTask, then
 * either OnSaveSuccess, which reloads the list, or OnError, which merges entities returned in a
 * validation fault through UpdateCollection. Change and error state is delegated to a swappable
 * ITrackingListBehaviour. Toolbar commands are created lazily, cached and collected once into
 * Commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Prism;
using Prism.Commands;
using Prism.Regions;
using Quirco.Common.EF;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Serialization;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    /// <summary>
    /// Базовая модель-список
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TViewModel"></typeparam>
    public abstract class ListViewModelCollection<TViewModel, TModel> : NestedObservableCollectionEx<TModel, TViewModel>,
        IActiveAware,
        IHasCommands,
        INavigationAware,
        ISavePerElementAware,
        ISupportChangeTrackingCollection,
        IChangesAware,
        IErrorsAware
        where TModel : class
        where TViewModel : ViewModel<TModel>

    {
        /// <summary>
        /// Контекст
        /// </summary>
        public readonly ViewModelContext Context;

        /// <summary>
        /// Holds the change and error tracking. It is set in the constructor so that it is never
        /// null, and subclasses can swap it through TrackingBehaviour.
        /// </summary>
        private ITrackingListBehaviour _trackingListBehaviour;

        #region Команды

        /// <summary>
        /// Each command is built on its first read and kept here, so the toolbar and
        /// RaiseCanExecuteChanged always work on the same instance.
        /// </summary>
        private NamedCommand _addCommand;
        /// <summary>
        /// Filled only once, by InitializeCommands, on the first read of Commands.
        /// </summary>
        private ObservableCollection<ICommand> _commands;
        private bool _isActive;
        private NamedCommand _openItem;
        private NamedCommand _refreshCommand;
        private NamedCommand _saveCommand;
        private NamedCommand _deleteCommandWithConfirmation;

        /// <summary>
        /// Флаг необходимости перезагрузки при активации
        /// <remarks>Например IPD Summary должна запрашивать данные с сервера</remarks>
        /// </summary>
        private bool _forceModelReloadOnActivation;

        #endregion

        /// <summary>
        /// Метод получения списка
        /// </summary>
        /// <returns></returns>
        protected abstract Operation<List<TModel>> GetAllTask();
        /// <summary>
        /// Метод сохранения
        /// </summary>
        /// <returns></returns>
        protected abstract Operation<List<TModel>> SaveTask();

        /// <summary>
        /// Cached command that assigns generated colours to the items.
        /// </summary>
        private NamedCommand _recolor;
        /// <summary>
        /// Starts as MultipleRow, which the constructor sets.
        /// </summary>
        private MultiSelectMode _selectionMode;

        /// <summary>
        /// Базовая модель-список
        /// </summary>
        /// <param name="context"></param>        
        /// <param name="forceModelReloadOnActivation">Флаг необходимости перезагрузки модели при активации.</param>
        protected ListViewModelCollection(ViewModelContext context, bool forceModelReloadOnActivation = true)
            : base(new List<TModel>(), true)
        {
            // The setter is used rather than the field so that a PropertyChanged notification for
            // SelectionMode is raised.
            SelectionMode = MultiSelectMode.MultipleRow;

            Context = context;
            _forceModelReloadOnActivation = forceModelReloadOnActivation;
            // The default behaviour keeps HasChanges, HasErrors and the event accessors from
            // dereferencing null. Subclasses that need tracking replace it.
            TrackingBehaviour = new NoTrackingListBehaviour();
        }

        /// <summary>
        /// Флаг необходимости перезагрузки при активации
        /// <remarks>Например IPD Summary должна запрашивать данные с сервера</remarks>
        /// </summary>
        public bool ForceModelReloadOnActivation
        {
            get { return _forceModelReloadOnActivation; }
            // It is read only by OnActivated, so a change takes effect at the next activation and
            // does not trigger a load.
            set { _forceModelReloadOnActivation = value; }
        }

        #region Справочники
        /// <inheritdoc/>
        public DictionaryRegistry Dictionaries
        {
            // Delegates to the shared context, so every list built with the same context sees the
            // same registry.
            get { return Context.Dictionaries; }
        }

        #endregion

        #region Добавить

        /// <summary>
        /// Команда добавления нового элемента
        /// </summary>
        public virtual NamedCommand CmdAdd
        {
            get
            {
                // The can-execute delegate is virtual, and OnSelectedItemsChanged requeries it
                // whenever the selection changes.
                return _addCommand ?? (_addCommand = new NamedCommand("Add new".Loc(), new DelegateCommand(CmdAddCommandExecute, CmdAddCommandCanExecute))
                    .WithIcon("\uF067", false)
                    .WithToolTip("Use SHIFT key to add and edit item in-place".Loc())
                    );
            }
        }

        /// <summary>
        /// Обработчик нажатия "Добавить"
        /// </summary>
        protected virtual void CmdAddCommandExecute()
        {
            // Goes through the base collection's AddNewItem. For entities that are property
            // specific, the new model gets its PropertyId in OnModelCreated.
            AddNewItem();
        }

        /// <summary>
        /// Доступность команды "Добавить"
        /// </summary>
        /// <returns></returns>
        protected virtual bool CmdAddCommandCanExecute()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Команда открытия
        /// </summary>
        public NamedCommand CmdOpenItem
        {
            get
            {
                // The command is disabled whenever the bound parameter is null, so
                // CmdOpenItemExecute never receives null through this command.
                return _openItem ?? (_openItem = new NamedCommand("CmdOpen".Loc(), new DelegateCommand<TViewModel>(CmdOpenItemExecute,
                    viewModel => (viewModel != null))));
            }
        }

        /// <summary>
        /// Обработчик нажатия "Открыть"
        /// </summary>
        /// <param name="viewModel">Элемент для открытия</param>
        protected virtual void CmdOpenItemExecute(TViewModel viewModel)
        {
        }

        #region Обновить

        /// <summary>
        /// Команда обновления списка данными с сервера
        /// </summary>
        public NamedCommand CmdRefresh
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new NamedCommand("Refresh".Loc(), new DelegateCommand(CmdRefreshExecute, () => true))
                    .WithIcon("\uF021", true));
            }
        }

        /// <summary>
        /// Обработчик нажатия "Обновить"
        /// </summary>
        protected virtual void CmdRefreshExecute()
        {
            // Always forces a server reload, whatever ForceModelReloadOnActivation says.
            Refresh(true);
        }

        /// <summary>
        /// Публичная версия <see cref="Refresh"/>
        /// </summary>
        public void RefreshPublic()
        {
            Refresh(true);
        }

        /// <summary>
        /// With force false nothing is fetched and the current items stay as they are. OnActivated
        /// takes that path when ForceModelReloadOnActivation is false.
        /// </summary>
        protected virtual void Refresh(bool force = true)
        {
            if (force)
            {
                var task = GetAllTask();
                // On success the loaded list goes to OnDataLoaded. Failures go to the context's
                // shared exception handler, not to OnError, so a failed load never shows the save
                // notification.
                Context.TaskManager.Execute(task, sourceCollection => OnDataLoaded(sourceCollection), Context.ExceptionHandler);
            }
        }

        /// <summary>
        /// Коллекция обновлена
        /// </summary>
        public event EventHandler OnCollectionRefreshed;

        /// <summary>
        /// The tracking hooks bracket SetCollection, so the behaviour sees the state both before
        /// and after the replacement. OnCollectionRefreshed fires only after both hooks have run.
        /// </summary>
        protected virtual void OnDataLoaded(ICollection<TModel> sourceCollection)
        {
            _trackingListBehaviour.OnBeforeDataLoaded();
            SetCollection(sourceCollection);
            _trackingListBehaviour.OnAfterDataLoaded();

            if (OnCollectionRefreshed != null)
                OnCollectionRefreshed(this, EventArgs.Empty);
        }
        #endregion

        #region Сохранить

        protected ITrackingListBehaviour TrackingBehaviour
        {
            get { return _trackingListBehaviour; }
            set { _trackingListBehaviour = value; }
        }

        /// <summary>
        /// Команда сохранения коллекции
        /// </summary>
        public virtual NamedCommand CmdSave
        {
            get
            {
                // Ctrl+S and Ctrl+Shift+S both trigger saving. The command is always enabled.
                return _saveCommand ?? (_saveCommand = new NamedCommand("CmdSave".Loc(), new DelegateCommand(Save, () => true))
                    .WithKind(CommandKind.Save)
                    .WithIcon("\uF00C", false)
                    .WithDefaultFlag()
                    .WithHotKey(Key.S, modifiers: new[] { ModifierKeys.Control, ModifierKeys.Control | ModifierKeys.Shift })
                    );
            }
        }

        /// <summary>
        /// Реализация сохранения.
        /// <remarks>
        /// Вызывает:
        /// 1) OnBeforeSave перед сохранением
        /// 2) SaveTask (подтягиваемый из наследников)
        /// 3) OnSaveSuccess после сохранения или OnError, если при сохранении возникли ошибки
        /// </remarks>
        /// </summary>
        protected void Save()
        {
            // Both OnBeforeSave and SaveTask run inside the try. If either throws
            // NotImplementedException, Save returns silently and no task is started. Other
            // exceptions propagate to the caller.
            try
            {
                OnBeforeSave();
                Context.TaskManager.Execute(
                    SaveTask(),
                    OnSaveSuccess,
                    OnError
                );
            }
            catch (NotImplementedException)
            { }
        }

        /// <summary>
        /// Hook that runs before SaveTask is built, so a subclass can adjust models that SaveTask
        /// will collect.
        /// </summary>
        protected virtual void OnBeforeSave()
        { }

        /// <summary>
        /// Обновляет основную коллекцию (вызывает для list-view после сохранения)
        /// </summary>
        /// <param name="newCollection"></param>
        protected void UpdateCollection(ICollection<TModel> newCollection)
        {
            //Оновляются старые записи или добавляются новые
            foreach (var model in newCollection)
            {
                // Matching uses the model's Equals, not reference identity. A server copy of the
                // same entity therefore finds the existing wrapper.
                var vm = this.FirstOrDefault(x => x.Model.Equals(model));
                if (vm != null)
                {
                    vm.UpdateModel(model);

                    // SingleOrDefault throws if more than one stored model equals the incoming
                    // one.
                    var oldModel = ManagedCollection.SingleOrDefault(m => m.Equals(model));
                    // The != operator compares references here because TModel is constrained to
                    // class. If an equal but different instance is stored, it is replaced by the
                    // incoming one. For example, stored A1 and returned A2 with A1.Equals(A2)
                    // results in A1 being removed and A2 added.
                    if (ManagedCollection.All(m => m != model))
                    {
                        if (oldModel != null)
                            ManagedCollection.Remove(oldModel);

                        ManagedCollection.Add(model);
                    }
                }
                else
                {
                    // A model with no wrapper is handed to the base collection, which creates a
                    // view model for it if needed.
                    AddViewModelFromModelIfNeeded(model);
                }
            }

            //Удяляются старые записи
            foreach (var model in GetDeletedModels().ToList())
            {
                // ToList snapshots the deleted models first, so the lazy query is not being
                // enumerated while ManagedCollection changes. Each deleted model is removed here.
                ManagedCollection.Remove(model);
                // if model is "transferred into side list" because it is marked as deleted
                if (newCollection.Contains(model))
                {
                    // If the server still returned the deleted entity, the returned instance is
                    // put back in place of the local one. Single throws if newCollection holds two
                    // equal entries.
                    ManagedCollection.Add(newCollection.Single(m => Equals(m, model)));
                }
            }
        }

        protected override void OnModelCreated(TModel model)
        {
            base.OnModelCreated(model);
            var entity = model as IPropertySpecificEntity;
            // Stamps the entity with the current property id from the security context, so new
            // rows belong to the property the user is working in.
            if (entity != null)
                entity.PropertyId = Context.SecurityContext.CurrentPropertyId;
        }

        /// <summary>
        /// Обработчик ошибок сохранения
        /// </summary>
        /// <param name="arg">Объект ошибки</param>
        /// <returns>Флаг, была ли ошибка обработана</returns>
        protected virtual bool OnError(Exception arg)
        {
            // Only validation faults typed for this TModel are merged. Any other exception type
            // falls through to the generic notification.
            var exception = arg as FaultException<ValidationFault<TModel>>;
            if (exception != null)
            {
                // A validation fault that carries no entities is reported as unhandled and shows
                // no notification.
                if (exception.Detail.Entities == null)
                    return false;

                // Merges the server's copies, which presumably carry the validation state, into
                // the list instead of reloading it. The unsaved edits on other rows stay in place.
                UpdateCollection(exception.Detail.Entities);
                return true; // ошибку обработали
            }
            Context.NotificationsManager.Show(NotificationLevel.Error, "Error".Loc(), arg.Message);
            return false; // ошибку НЕ обработали! другим обработчикам надо дать шанс!
        }

        /// <summary>
        /// Обработчик успешного сохранения
        /// </summary>
        /// <param name="obj"></param>
        protected virtual void OnSaveSuccess(List<TModel> obj)
        {
            // Tracking is reset first, and the selection is then cleared before the reload
            // replaces the items it could point to.
            _trackingListBehaviour.OnAfterSaveSuccess();
            SelectedItem = null;

            Refresh(true);
        }

        /// <summary>
        /// Получить список измененных элементов
        /// </summary>
        /// <returns></returns>
        protected virtual List<TModel> GetChangedModels()
        {
            // Union removes duplicates by Equals, so a model that is both edited and flagged
            // deleted appears once. Deleted models come from ManagedCollection, so they are
            // included even without a changed wrapper.
            return this.Where(elt => elt.HasChanges).Select(m => m.Model).Union(GetDeletedModels()).ToList();
        }

        private IEnumerable<TModel> GetDeletedModels()
        {
            // Only models implementing IHasDeletedFlag with IsDeleted true count. The query is
            // lazy and re-evaluated on each enumeration.
            return ManagedCollection.Where(m => m is IHasDeletedFlag && ((IHasDeletedFlag)m).IsDeleted);
        }
        #endregion

        #region [ IActive ]

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The guard keeps the same value from raising PropertyChanged again.
                if (_isActive == value)
                    return;

                _isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        public event EventHandler IsActiveChanged;

        #endregion [ IActive ]

        #region [ ICommandAwarViewModel ]

        /// <summary>
        /// Список команд представления, используются для отображения кнопок на панели инструментов, сворачивании
        /// слева и так далее.
        /// </summary>
        /// <remarks>
        /// Обычно содержит 'CmdAdd', 'CmdSave' и 'CmdDelete'.
        /// Но для некоторых вполне можно переопределить.
        /// </remarks>
        public ObservableCollection<ICommand> Commands
        {
            // Built on the first read only. Overrides of InitializeCommands decide the toolbar
            // contents for the life of the instance.
            get { return _commands ?? (_commands = InitializeCommands(new ObservableCollection<ICommand>())); }
        }

        #endregion [ ICommandAwarViewModel ]

        #region [ INavigationAware ]

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Navigation activates the list but does not set IsActive.
            OnActivated();
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets the region reuse this instance for every navigation request to
            // its view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // If we're navagating away then we know we're no longer active
            OnDeactivated();
        }

        #endregion [ INavigationAware ]

        #region [ Для переопределения в наследниках ]

        public virtual ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
        {
            commands.Add(CmdAdd);
            commands.Add(CmdRefresh);
            // A subclass that overrides CmdSave to return null drops both the separator and the
            // save button.
            if (CmdSave != null)
            {
                commands.Add(new SeparatorCommand());
                commands.Add(CmdSave);
            }
            return commands;
        }

        protected virtual void OnActivated()
        {
            // A null property name signals that all properties changed, so every binding re-reads
            // after activation.
            OnPropertyChanged(null);
            Refresh(_forceModelReloadOnActivation);
        }

        protected virtual void OnDeactivated()
        {
            /* NOP */
        }
        #endregion

        protected override void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnSelectedItemsChanged(sender, e);

            // Subclasses can make Add or Save depend on the selection. This requery keeps the
            // buttons in step with it.
            if (CmdAdd != null)
                CmdAdd.RaiseCanExecuteChanged();

            if (CmdSave != null)
                CmdSave.RaiseCanExecuteChanged();
        }

        public bool IsSavePerElement { get; set; }

        public ICommand CmdDeleteWithConfirmation
        {
            get
            {
                return _deleteCommandWithConfirmation ?? (_deleteCommandWithConfirmation = new NamedCommand("Delete".Loc(),
                    new DelegateCommand<TViewModel>(CmdDeleteWithConfirmationExecute)));
            }
        }

        /// <summary>
        /// Asks for confirmation in a modal dialog. On confirmation it deletes through the base
        /// CmdDeleteItem and then saves at once, so the deletion is persisted without a separate
        /// Save.
        /// </summary>
        protected virtual void CmdDeleteWithConfirmationExecute(TViewModel obj)
        {
            var confirmDialog = new ConfirmDialogViewModel(
                "Confirm deletion".Loc(),
                "Delete this item?".Loc(),
                "Delete".Loc(),
                "CmdCancel".Loc()
                );
            var res = Context.ModalDialogService.ShowDialog(confirmDialog);
            // A cancelled or closed dialog can return false or null. Only an explicit true
            // proceeds.
            if (res == true)
            {
                CmdDeleteItem.Execute(obj);
                // The save command wraps a parameterless Save, so obj only satisfies the ICommand
                // signature.
                CmdSave.Execute(obj);
            }
        }
        public MultiSelectMode SelectionMode
        {
            get { return _selectionMode; }
            set 
            { 
                _selectionMode = value;
                OnPropertyChanged("SelectionMode");
            }
        }

        /// <summary>
        /// Команда перекраски
        /// </summary>
        public NamedCommand CmdRecolor
        {
            get
            {
                return _recolor ?? (_recolor = new NamedCommand("Re-color".Loc(), new DelegateCommand(CmdRecolorExecute)));
            }
        }

        private void CmdRecolorExecute()
        {
            // Enumerating this yields the view models, so only view models implementing IHasColor
            // are recoloured.
            var types = this.OfType<IHasColor>().ToList();
            if (types.Any())
            {
                int i = 0;
                // Colours are assigned in list order. For example, 3 coloured items get the 3
                // generated colours as items 0, 1 and 2.
                foreach (var color in ColorGenerator.Generate(types.Count))
                {
                    types[i++].Color = color;
                }
            }
        }
        /// <inheritdoc />
        public bool HasChanges
        {
            get { return TrackingBehaviour.HasChanges; }
            set { TrackingBehaviour.HasChanges = value; }
        }

        /// <inheritdoc />
        public event EventHandler HasChangesChanged { 
            // Handlers attach to the behaviour current at subscription time. If TrackingBehaviour
            // is replaced later, they stay on the old instance.
            add { TrackingBehaviour.HasChangesChanged += value; }
            remove { TrackingBehaviour.HasChangesChanged -= value; }
        }

        /// <inheritdoc />
        public bool HasErrors
        {
            get { return TrackingBehaviour.HasErrors; }
        }

        /// <inheritdoc />
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged { 
            add { TrackingBehaviour.ErrorsChanged += value; }
            remove { TrackingBehaviour.ErrorsChanged -= value; }
        }

        /// <inheritdoc />
        public IEnumerable<string> AllErrors
        {
            get { return TrackingBehaviour.AllErrors; }
        }
    }
}
