/*
 * Backs the editor for a new log entry, writing the typed message into the wrapped entity. The
 * author is looked up among active users only, so an inactive or unknown login yields null.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.HiLevelLog;

namespace Torvitro.HMS.Desktop.Infrastructure.HiLevelLog
{
    public class NewLogEntryViewModel : ContextAwareViewModel<HiLevelLogEntry>
    {
        public NewLogEntryViewModel(HiLevelLogEntry model, ViewModelContext context) : base(context)
        {
            UpdateModel(model);
        }

        public Dictionaries.ViewModels.UserViewModel Author
        {
            get
            {
                return Context.Dictionaries.User.GetAllActive().FirstOrDefault(u=> u.Login == Model.UserLogin);
            }
        }

        public string Message
        {
            get { return Model.Message; }
            set
            {
                // The text goes directly into the entity, which is what gets saved.
                Model.Message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
    }
}
