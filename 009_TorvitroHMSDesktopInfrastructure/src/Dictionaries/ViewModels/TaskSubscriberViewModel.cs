/*
 * Links a user to a task as a subscriber. The entity keeps only ids, and the user is resolved from
 * the dictionary registry for display.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TaskSubscriberViewModel : DictionariesAwareViewModel<TaskSubscriber>, IHasDisplayName
    {
        #region Constructor

        public TaskSubscriberViewModel(TaskSubscriber model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        #endregion Constructor

        /// <summary>
        /// Исполнитель/ назначаемый
        /// </summary>
        public long UserId
        {
            get { return Model.UserId; }
            set
            {
                // Writes and notifies on every set; User is not announced here even though it is
                // derived from this id.
                Model.UserId = value;
                OnPropertyChanged(() => UserId);
            }
        }

        /// <summary>Исполнитель/назначаемый</summary>
        public UserViewModel User
        {
            get { return Dictionaries.User.Get(Model.UserId); }
            set
            {
                // A null value clears UserId to 0 and notifies even when the id is already 0. A
                // non-null user is written only when its Id differs from the stored one.
                if (value == null || Model.UserId != value.Id)
                {
                    Model.UserId = value?.Model.Id ?? 0L;
                    // Only User is announced, not UserId, although UserId changes as well.
                    OnPropertyChanged(() => User);
                }
            }
        }

        /// <summary>
        /// Id задачи
        /// </summary>
        public long TaskId
        {
            get { return Model.TaskId; }
            set
            {
                Model.TaskId = value;
                OnPropertyChanged(() => TaskId);
            }
        }

        /// <summary>
        /// Название
        /// </summary>        
        public string DisplayName => User?.LastNameWithInitials;
    }
}
