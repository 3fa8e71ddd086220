/*
 * Base searchable list of profiles that adds multi-selection and merging of the selected profiles.
 * Selecting two or more rows enables the merge command. Running it asks the subclass for a dialog
 * to pick the main profile, then for the merge task, which runs as a confirmable operation for the
 * current property. Success clears the selection and forces a refresh, string and validation
 * faults are handled in place, and every refresh also clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Microsoft.Practices.ObjectBuilder2;
using Prism.Commands;
using Quirco.SimpleLocalizer;
using System.ServiceModel;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{    
    /// <summary>
    /// Базовый класс списка профилей
    /// </summary>
    /// <typeparam name="TViewModel">Тип модели отображения</typeparam>
    /// <typeparam name="TModel">Тип модели</typeparam>
    /// <typeparam name="TFilter">Тип моедли отображения фильтра</typeparam>
    public abstract class ProfileSearchableListViewModel<TViewModel, TModel, TFilter> : SearchableListViewModelCollection<TViewModel, TModel, TFilter>
        where TViewModel : ViewModel<TModel>, IHasId
        where TModel : class, new()
        where TFilter : ViewModel, ISearchFilterViewModel
    {
        /// <summary>
        /// Used only to show the main-profile selection dialog; the merge operation uses the
        /// context's modal dialog service instead.
        /// </summary>
        private readonly IModalDialogService _modalDialogService;

        protected ProfileSearchableListViewModel(ClientsModuleViewModelContext context, TFilter filter, IModalDialogService modalDialogService)
            :base(context, filter, true)
        {
            _modalDialogService = modalDialogService;
        }


        public new ClientsModuleViewModelContext Context
        {
            get { return (ClientsModuleViewModelContext)base.Context; }
        }


        /// <summary>
        /// Built on first read by InitializeMainCommands, which subclasses can override to add
        /// commands; the base adds the merge command.
        /// </summary>
        public IEnumerable<ICommand> MainCommands
        {
            get
            {
                if (_mainCommands == null)
                {
                    _mainCommands = new List<ICommand>();
                    InitializeMainCommands(_mainCommands);
                }
                return _mainCommands;
            }
        }

        protected virtual void InitializeMainCommands(List<ICommand> mainCommands)
        {
            mainCommands.Add(CmdMergeProfiles);
        }


        /// <summary>
        /// Created lazily with a CollectionChanged handler that re-evaluates the merge command.
        /// Assigning null makes the next read create a fresh collection with the handler attached,
        /// while the setter itself attaches no handler to a collection passed in.
        /// </summary>
        [ChildViewModel]
        public ObservableCollection<TViewModel> SelectedProfiles
        {
            get
            {
                if (_selectedProfiles == null)
                {
                    _selectedProfiles = new ObservableCollection<TViewModel>();
                    _selectedProfiles.CollectionChanged += SelectedProfilesOnCollectionChanged;
                }
                return _selectedProfiles;
            }
            set
            {
                _selectedProfiles = value;
                OnPropertyChanged("SelectedProfiles");
            }
        }

        private void SelectedProfilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CmdMergeProfiles.RaiseCanExecuteChanged();
        }


        #region CmdMergeProfiles

        public NamedCommand CmdMergeProfiles
        {
            get
            {
                if (_cmdMergeProfiles == null)
                {
                    _cmdMergeProfiles = new NamedCommand(SimpleLocalizerMixin.Loc("Merge profiles"), new DelegateCommand(CmdMergeProfilesExecute, CmdMergeProfilesCanExecute))
                        .WithKind(CommandKind.Create);
                }
                return _cmdMergeProfiles;
            }
        }

        /// <summary>
        /// Merging needs at least two selected profiles: one main and at least one other.
        /// </summary>
        protected virtual bool CmdMergeProfilesCanExecute()
        {
            return SelectedProfiles.Count >= 2;
        }

        /// <summary>
        /// Proceeds only when the dialog result is true. The profile chosen in the dialog becomes
        /// the main id and all other selected ids become the minor ids; for example, selected ids
        /// 5, 8 and 9 with 8 chosen give main 8 and minor [5, 9]. The task builder also receives
        /// the current property id and the confirmation container from the operations manager.
        /// </summary>
        protected virtual void CmdMergeProfilesExecute()
        {
            var dialog = ProfileDialogViewModelBuilder(SimpleLocalizerMixin.Loc("MergingProfiles"), String.Empty, SimpleLocalizerMixin.Loc("Merge"), SimpleLocalizerMixin.Loc("CmdCancel"), SelectedProfiles);

            _modalDialogService.ShowDialog(dialog);

            if (dialog.Result == true)
            {
                var mainProfileId = dialog.SelectedProfile.Id;
                var minorProfileIds = SelectedProfiles.Where(gp => !gp.Id.Equals(mainProfileId)).Select(mp => mp.Id).ToArray();

                var operationsManager = new NotifyableOperationsManager(Context.TaskManager, Context.ModalDialogService, null);
                operationsManager.ExecuteConfirmableOperation(confirmations => new Operation(SimpleLocalizerMixin.Loc("MergingProfiles"), MergeProfileTaskBuilder(mainProfileId, minorProfileIds, Context.SecurityContext.CurrentPropertyId, confirmations), false), OnMergeComplete, OnMergeError);
            }
        }

        /// <summary>
        /// Implemented per profile type to create the merge task from the ids, the property id and
        /// the notification container handed over by the confirmable operation.
        /// </summary>
        protected abstract Task MergeProfileTaskBuilder(long mainProfileId, long[] minorProfileIds, long propertyId,
            NotificationContainer notificationContainer);

        /// <summary>
        /// Shows a success notification, clears the selection and forces a refresh of the list.
        /// </summary>
        private void OnMergeComplete()
        {
            Context.NotificationsManager.Show(NotificationLevel.Success, SimpleLocalizerMixin.Loc("MergingProfiles"), SimpleLocalizerMixin.Loc("Profiles merge completed successfully"), null);
            SelectedProfiles = null;
            Refresh(true);
        }

        /// <summary>
        /// A string fault shows its detail as an error notification. A validation fault updates
        /// each row whose model equals a returned entity with that entity. Both return true; any
        /// other exception returns false and is not handled here.
        /// </summary>
        private bool OnMergeError(Exception arg)
        {
            var fex = arg as FaultException<string>;
            if (fex != null)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("MergingProfiles"), fex.Detail, null);
                return true;
            }

            var validationException = arg as FaultException<ValidationFault<TModel>>;

            if (validationException != null)
            {
                foreach (var ent in validationException.Detail.Entities)
                {
                    var ent1 = ent;
                    this.Where(p => p.Model.Equals(ent1)).ForEach(p => p.UpdateModel(ent1));
                }
                return true;
            }

            return false;
        }

        #endregion // CmdMergeProfiles

        /// <summary>
        /// Создает View модель диалогового окна выбора профиля для слияния
        /// </summary>
        protected abstract SelectMainProfileDialogViewModel<TViewModel> ProfileDialogViewModelBuilder(string title, string message, string btnOkText,
            string btnCancelText, ObservableCollection<TViewModel> allProfiles);

        #region NullCurrent
        /// <summary>
        /// Clears the selection and re-evaluates the merge command before the base refresh, so each
        /// reload starts with an empty selection and the merge command disabled.
        /// </summary>
        protected override void Refresh(bool force)
        {
            SelectedProfiles = null;
            CmdMergeProfiles.RaiseCanExecuteChanged();
            base.Refresh(force);
        }
        #endregion

        private List<ICommand> _mainCommands;
        private ObservableCollection<TViewModel> _selectedProfiles;
        private NamedCommand _cmdMergeProfiles;
    }
}
