/*
 * Base view model for editable dictionary lists: it loads entries through an operation that each
 * subclass supplies, prepares new entries and reports save results and faults. Its constructor
 * puts a TrackingListBehaviour over the list itself, so edits to the items drive HasChanges.
 * ConfirmNavigationRequest reads that flag to decide whether to let navigation proceed. Load and
 * save work runs through Context.TaskManager, which reports either to a success callback or to an
 * error callback. When a save fails, OnError turns the fault into notifications and then rebuilds
 * the change tracker so that the list shows errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Base;
using Prism.Regions;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public abstract class DictionaryListViewModel<TViewModel, TModel> :
        ListViewModelCollection<TViewModel, TModel>,
        IConfirmNavigationRequest
        where TViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TModel>
        where TModel : class, IHasDeletedFlag, new()
    {
        protected readonly IModuleNavigationManager NavigationManager;
        /// <summary>
        /// When true, AddNewItem opens the new item in its editor at once.
        /// </summary>
        public bool OpenOnAdd { get; set; } = true;
        protected DictionaryListViewModel(IModuleNavigationManager navigationManager, ViewModelContext context)
            : base(context, true)
        {
            NavigationManager = navigationManager;

            // The behaviour tracks this collection itself, so HasChanges reflects edits made to
            // any item in the list.
            TrackingBehaviour = new Desktop.Infrastructure.Dictionaries.TrackingListBehaviour(this);
        }

        protected override TModel CreateModel()
        {
            return new TModel();
        }

        #region Overrides of BaseEntityListViewModel<TViewModel,TModel>

        /// <summary>
        /// Passing true to continuationCallback lets navigation proceed, and false keeps the user
        /// on this view. Cancel stays on the view, No discards the edits and leaves, and Yes starts
        /// an asynchronous save. After a save the callback is made only when the save finishes:
        /// success leaves the view and failure stays on it.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (HasChanges)
            {
                CancellableConfirmDialogViewModel dialog = new CancellableConfirmDialogViewModel(
                        "Unsaved changes".Loc(), "There are unsaved changes. Save the changes?".Loc(),
                        "CmdSave".Loc(), "Don't save".Loc(), "Continue editing".Loc());

                Context.ModalDialogService.ShowDialog(dialog);

                if (dialog.Result == CancellableConfirmResult.Cancel)
                {
                    continuationCallback(false);
                } 
                else if (dialog.Result == CancellableConfirmResult.No)
                {
                    continuationCallback(true);                    
                }
                else if(dialog.Result == CancellableConfirmResult.Yes)
                {
                    Context.TaskManager.Execute(SaveTask(), result =>
                    {
                        OnSaveSuccess(result);
                        continuationCallback(true);
                    }, ex =>
                    {
                        var result = OnError(ex);
                        continuationCallback(false);
                        return result;
                    });
                }
            }
            else
            {
                continuationCallback(true);
            }
        }     

        #endregion

        protected override void CmdRefreshExecute()
        {
            var task = RefreshAllTask();
            // A loaded list goes to OnDataLoaded, and a failure goes to the context's exception
            // handler.
            var taskRequest = Context.TaskManager.Execute(task, OnDataLoaded, Context.ExceptionHandler); 
        }

        /// <summary>
        /// Subclasses return the operation that loads the complete list for this dictionary.
        /// </summary>
        protected abstract Operation<List<TModel>> RefreshAllTask();

        #region Overrides of BaseEntityListViewModel<TViewModel,TModel>

        protected override void OnModelCreated(TModel model)
        {
            base.OnModelCreated(model);

            // A new dictionary entry is placed after the existing ones. For example, with sort
            // orders 100 and 250 it gets 350. If the list is empty, the SortOrder from the model's
            // construction stays.
            var dictEntity = model as DictionaryEntity;
            if (dictEntity != null)
            {
                var dicitionaries = this.OfType<IDictionaryViewModel>().ToList();
                if (dicitionaries.Any())
                {
                    dictEntity.SortOrder = dicitionaries.Max(d => d.SortOrder) + 100f;
                }
            }

            var bse = model as PropertySpecificDictionary;
            if (bse != null)
            {
                // Property-specific entries are stamped with the property currently selected in
                // the security context.
                bse.PropertyId = Context.SecurityContext.CurrentPropertyId;
            }
        }

        public override TViewModel AddNewItem(TModel model = default(TModel))
        {
            // The flag is saved and restored, so adding a blank item alone does not count as an
            // unsaved change.
            bool hasChanges = HasChanges;
            var vm = base.AddNewItem(model);
            HasChanges = hasChanges;
            // Opening requires an STA thread, and holding left Shift adds the item without opening
            // it.
            if (OpenOnAdd && Thread.CurrentThread.GetApartmentState() == ApartmentState.STA 
                && !Keyboard.IsKeyDown(Key.LeftShift))
            {
                CmdOpenItem.Execute(vm);                
            }

            return vm;
        }

        protected override void OnSaveSuccess(List<TModel> obj)
        {
            base.OnSaveSuccess(obj);
            Context.NotificationsManager.Show(NotificationLevel.Success, "Saved!".Loc(), "The changes of the dictionary were successfully saved".Loc());
        }

        /// <summary>
        /// Each fault type gets its own handler: a concurrency conflict shows a sticky error
        /// notification, and a validation fault updates the affected items. Any error that
        /// base.OnError leaves unhandled gets a generic message with the exception text. The return
        /// value reports whether any of these branches handled it.
        /// </summary>
        protected override bool OnError(Exception arg)
        {
            bool hasHandler = false;

            if (arg is FaultException<ConcurrencyViolation<TModel>>)
            {
                new Notification(Context.NotificationsManager,
                    NotificationLevel.Error,
                    @"BookingManager_ChangeStatus_Конфликт_версий".Loc(),
                    "The object has been changed by another user, saving is impossible. Renew the list and try to save again".Loc(), true)
                    .Show();
                hasHandler = true;
            }

            var validationErr = arg as FaultException<ValidationFault<TModel>>;
            if (validationErr != null)
            {
                OnValidationError(null, validationErr);
                hasHandler = true;
            }

            if (!base.OnError(arg))
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, "Error!".Loc(), "Error while saving".Loc() + ": " + arg.Message);
                hasHandler = true;
            }

            // The tracker is rebuilt with its current change flag and errors marked, and without
            // subscribing to its events.
            TrackingBehaviour.SetupChangeTracker(TrackingBehaviour.HasChanges, true, false);

            return hasHandler;
        }

        protected virtual void OnValidationError(Operation operation, FaultException<ValidationFault<TModel>> validationError)
        {
            if (validationError.Detail.Entities != null)
            {
                foreach (var entity in validationError.Detail.Entities)
                {
                    // Returned entities are matched to rows through Model.Equals, and entities
                    // with no matching row are skipped.
                    var vm = this.FirstOrDefault(x => x.Model.Equals(entity));
                    if (vm == null)
                    {
                        continue;
                    }

                    vm.UpdateModel(entity);
                }
            }

            // The tracker is rebuilt as changed and erroneous, so the list still counts as unsaved
            // after the failed save.
            TrackingBehaviour.SetupChangeTracker(true, true, false);
        }

        #endregion
    }
}
