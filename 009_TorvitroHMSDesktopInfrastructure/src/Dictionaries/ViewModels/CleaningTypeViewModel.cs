/*
 * Wraps a CleaningType dictionary entry as a view model and exposes its Description and
 * AllowRefusal flag for binding.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CleaningTypeViewModel : PropertySpecificDictionaryViewModel<CleaningType>
    {

        /// <summary>
        /// Both setters write through to the entity and raise a change notification only when the
        /// value actually differs, so re-assigning the same value does nothing.
        /// </summary>
        public string Description { get { return Model.Description; } set { if (Model.Description == value) return; Model.Description = value; OnPropertyChanged("Description"); } }
        public bool AllowRefusal { get { return Model.AllowRefusal; } set { if (Model.AllowRefusal == value) return; Model.AllowRefusal = value; OnPropertyChanged("AllowRefusal"); } }

        public CleaningTypeViewModel(CleaningType model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
