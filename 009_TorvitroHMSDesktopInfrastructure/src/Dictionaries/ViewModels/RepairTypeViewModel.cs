/*
 * Wraps a RepairType dictionary entry for editing. It exposes the entry's default out-of-order
 * type and the cleaning type that follows a repair. Setters write straight into the model and
 * raise a change notification only when the value differs. The follow-up cleaning is stored on the
 * model only as an id: AfterCleaningType resolves it through the shared cleaning-type dictionary,
 * and AfterCleaningTypeId edits that same id directly.
 */
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RepairTypeViewModel : PropertySpecificDictionaryViewModel<RepairType>
    {
        public string DefaultOutOfOrderType
        {
            get => Model.DefaultOutOfOrderType;
            set
            {
                if(Model.DefaultOutOfOrderType == value)
                    return;

                Model.DefaultOutOfOrderType = value;
                OnPropertyChanged(nameof(DefaultOutOfOrderType));
            }
        }

        public CleaningTypeViewModel AfterCleaningType
        {
            get => Dictionaries.CleaningType.Get(Model.AfterCleaningTypeId);
            set
            {
                // A null value skips this guard, so clearing always writes and notifies.
                if (value != null && Model.AfterCleaningTypeId == value.Id)
                    return;

                // Clearing stores 0 rather than null in the nullable id, and the getter then looks
                // up id 0 in the dictionary.
                Model.AfterCleaningTypeId = value?.Model.Id ?? 0;
                OnPropertyChanged(nameof(AfterCleaningType));
            }
        }

        public long? AfterCleaningTypeId
        {
            get => Model.AfterCleaningTypeId;
            set
            {
                if(Model.AfterCleaningTypeId == value)
                    return;

                Model.AfterCleaningTypeId = value;
                OnPropertyChanged(nameof(AfterCleaningTypeId));
            }
        }

        public RepairTypeViewModel(RepairType model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
