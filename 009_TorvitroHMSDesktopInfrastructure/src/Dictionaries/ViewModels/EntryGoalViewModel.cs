/*
 * Binds an EntryGoal dictionary entry and lets it point at a visa type either by raw id or by the
 * visa type's view model, both stored in the model's single VisaTypeId field.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника EntryGoal
    /// </summary>
    public class EntryGoalViewModel : PropertySpecificDictionaryViewModel<EntryGoal>
    {
        public long? VisaTypeId
        {
            get{ return Model.VisaTypeId; }
            set
            {
                if (Model.VisaTypeId == value) return;
                Model.VisaTypeId = value;
                OnPropertyChanged("VisaTypeId");
            }
        }

        public VisaTypeViewModel VisaType
        {
            // Looked up from the context's VisaType dictionary on every read, so it follows the id
            // currently in the model.
            get { return Context.Dictionaries.VisaType.Get(Model.VisaTypeId); }
            set
            {
                // A non-null value with the same id is ignored. Null clears the id and raises
                // "VisaType" even if the id was already null, and neither setter notifies the
                // other property's name.
                if ((value == null || Model.VisaTypeId != value.Id))
                {
                    Model.VisaTypeId = value?.Model.Id;
                    OnPropertyChanged("VisaType");
                }
            }
        }

        public EntryGoalViewModel(EntryGoal model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
