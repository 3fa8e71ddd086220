/*
 * Lists cleaning assignments for the hotel date chosen in the filter, lets the user step that date
 * back or forward a day, and marks the selected assignments as done. GetAllTask builds the load
 * operation from the filter model, and BuildViewModel wraps each returned DTO in a row view model.
 * Any change to the selection re-checks whether the item commands can run. Each completed load
 * clears the selection, and a successful mark reloads the list. A change of the current property
 * resets the filter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Microsoft.Practices.ObjectBuilder2;
using Prism.Commands;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
    public class CleaningCompletionListViewModel : SearchableListViewModelCollection<CleaningAssignmentViewModel, CleaningAssignmentDto, CleaningInfoFilterViewModel>
    {
        private readonly IClientContext _clientContext;
        private readonly IPropertyServiceAsync _propertyService;
        private NamedCommand _cmdMarkCompleted;
        private NamedCommand _cmdNextDate;
        private NamedCommand _cmdPrevDate;
        private ObservableCollection<NamedCommand> _itemCommands;
        private ObservableCollection<CleaningAssignmentViewModel> _selectedAssignments;

        public CleaningCompletionListViewModel(IPropertyServiceAsync propertyService, ViewModelContext context, IClientContext clientContext)
            : base(context, new CleaningInfoFilterViewModel(context, clientContext), true)
        {
            _propertyService = propertyService;
            _clientContext = clientContext;

            // Switching the current property resets the filter, so criteria chosen for one
            // property are not carried over to the next.
            Context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
        }

        public ObservableCollection<CleaningAssignmentViewModel> SelectedAssignments
        {
            get
            {
                if (_selectedAssignments == null)
                {
                    _selectedAssignments = new ObservableCollection<CleaningAssignmentViewModel>();
                    // The handler is attached once, when the collection is created, so every add,
                    // remove or clear re-checks CanExecute on the item commands; this is what
                    // enables CmdMarkCompleted only while rows are selected.
                    _selectedAssignments.CollectionChanged += (sender, args) => InvalidateCommands();
                }
                
                return _selectedAssignments;
            }
        }

        public NamedCommand CmdPrevDate
        {
            get
            {
                // Only the command object is cached; WithIcon is called on that cached instance
                // each time the getter runs.
                return _cmdPrevDate ?? (_cmdPrevDate = new NamedCommand("CleaningCompletionListViewModel_CmdPrevDate_ПредыдущийДень".Loc(), new DelegateCommand(CmdPrevDateExecute)))
                    .WithIcon("\uF060", true);
            }
        }

        public NamedCommand CmdNextDate
        {
            get
            {
                return _cmdNextDate ?? (_cmdNextDate = new NamedCommand("CleaningCompletionListViewModel_CmdNextDate_СледующийДень".Loc(), new DelegateCommand(CmdNextDateExecute)))
                    .WithIcon("\uF061", true);
            }
        }

        public ObservableCollection<NamedCommand> ItemCommands
        {
            get
            {
                // Built on first access; it holds CmdMarkCompleted as its only entry.
                return _itemCommands ?? (_itemCommands = InitializeItemCommands(new ObservableCollection<NamedCommand>()));
            }
        }

        public NamedCommand CmdMarkCompleted
        {
            get
            {
                if (_cmdMarkCompleted == null)
                {
                    _cmdMarkCompleted = new NamedCommand("Mark as done".Loc(), new DelegateCommand(MarkCompletedExecute, MarkCompletedCanExecute)).WithKind(CommandKind.Update);
                }
                
                return _cmdMarkCompleted;
            }
        }

        private void OnCurrentPropertyChanged(long obj)
        {
            Filter.ResetFilter();
        }

        protected override void OnDataLoaded(System.Collections.Generic.ICollection<CleaningAssignmentDto> sourceCollection)
        {
            base.OnDataLoaded(sourceCollection);
            // Selected rows belong to the previous load, so they are dropped after new data
            // arrives; the clear also raises CollectionChanged, which disables the mark command.
            SelectedAssignments.Clear();
        }

        private void InvalidateCommands()
        {
            // ForEach here is an extension method from ObjectBuilder2, applied to each command in
            // the collection.
            ItemCommands.ForEach(c => c.RaiseCanExecuteChanged());
        }

        protected void CmdPrevDateExecute()
        {
            // A null HotelDate stays null because of the ?. operator, so the step does nothing
            // until a date is set; a set date moves back one day, e.g. the 10th becomes the 9th.
            Filter.HotelDate = Filter.HotelDate?.AddDays(-1);
        }

        protected void CmdNextDateExecute()
        {
            Filter.HotelDate = Filter.HotelDate?.AddDays(1);
        }

        protected override CleaningAssignmentViewModel BuildViewModel(CleaningAssignmentDto model)
        {
            return new CleaningAssignmentViewModel(_clientContext, Context.Dictionaries, model);
        }

        protected override CleaningAssignmentDto CreateModel()
        {
            return new CleaningAssignmentDto();
        }

        protected override Operation<System.Collections.Generic.List<CleaningAssignmentDto>> GetAllTask()
        {
            return new Operation<System.Collections.Generic.List<CleaningAssignmentDto>>("Load rooms assignment".Loc(), _propertyService.GetCleaningAssignmentsAsync(Filter.Model), false);
        }

        private ObservableCollection<NamedCommand> InitializeItemCommands(ObservableCollection<NamedCommand> coll)
        {
            coll.Add(CmdMarkCompleted);

            return coll;
        }

        private bool MarkCompletedCanExecute()
        {
            return SelectedAssignments.Any();
        }

        private void MarkCompletedExecute()
        {
            // The DTOs of all selected rows are gathered into a list before the service call is
            // started.
            var task = _propertyService.MarkAssignmentsCompleteAsync(SelectedAssignments.Select(a => a.Model).ToList());

            // MarkAsCompleteCompleted runs when the operation succeeds; failures go to the
            // context's exception handler instead.
            Context.TaskManager.Execute(
                new Operation("Clean rooms".Loc(), task, true),
                MarkAsCompleteCompleted,
                Context.ExceptionHandler);
        }

        private void MarkAsCompleteCompleted()
        {
            // The reload fetches the assignments again, and OnDataLoaded then clears the
            // selection.
            Refresh(true);
        }
    }
}
