/*
 * Builds a chronological status-change history for a workflow entity. The list view model sorts
 * the log entries by creation date and wraps each one in an item view model. Each item converts
 * the stored previous and new status values into T by calling Parse on a private T instance. It
 * also resolves the changing user's name from the dictionary registry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Workflow;

namespace Torvitro.HMS.Desktop.Infrastructure.Workflow
{
    public class WorkflowStatusHistoryViewModel<T> : ViewModel
        where T : IWorkflowStatus, new()
    {
        private readonly ObservableCollection<WorkflowStatusLogItemViewModel<T>> _items;

        public ObservableCollection<WorkflowStatusLogItemViewModel<T>> Items
        {
            get { return _items; }
        }

        public WorkflowStatusHistoryViewModel(IEnumerable<StatusChangeLog> statusChangeHistory, DictionaryRegistry dictionaries)
        {
            // The items are built once here. The ObservableCollection copies the sorted sequence
            // and keeps no link to the source afterwards.
            _items = new ObservableCollection<WorkflowStatusLogItemViewModel<T>>(statusChangeHistory
                .OrderBy(s => s.CreatedDate)
                .Select(s => new WorkflowStatusLogItemViewModel<T>(s, dictionaries)));
        }
    }

    public sealed class WorkflowStatusLogItemViewModel<T> : DictionariesAwareViewModel<StatusChangeLog>
        where T : IWorkflowStatus, new()
    {
        /// <summary>
        /// One instance is created per item, only so that Parse can be called; the new() constraint
        /// is what allows this.
        /// </summary>
        private readonly T _instance = new T();

        public WorkflowStatusLogItemViewModel(StatusChangeLog model, DictionaryRegistry dictionaries)
            : base(dictionaries)
        {
            UpdateModel(model);
        }

        public T PreviousStatus
        {
            get { return (T) _instance.Parse(Model.PreviousStatus); }
        }

        public T NewStatus
        {
            get { return (T) _instance.Parse(Model.NewStatus); }
        }

        public string User
        {
            // The user is looked up by CreatedUserId on every read, rather than being cached.
            get { return Dictionaries.User.Get(Model.CreatedUserId).LastNameWithInitials; }
        }

        public System.DateTime Date
        {
            get { return Model.CreatedDate; }
        }

        public System.DateTime PropertyDate
        {
            get { return Model.PropertyDate; }
        }
    }
}
