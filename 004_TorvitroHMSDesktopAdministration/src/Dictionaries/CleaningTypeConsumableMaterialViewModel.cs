/*
 * A view model for one consumable material line of a cleaning type, placed over a
 * CleaningTypeConsumableMaterial entity. It shows the material as a dictionary view model looked
 * up by id, and passes amount, multiplier and room type straight through to the entity, raising a
 * change notification only when a value really differs.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public sealed class CleaningTypeConsumableMaterialViewModel : DictionariesAwareViewModel<CleaningTypeConsumableMaterial>
    {
        public ConsumableMaterialViewModel ConsumableMaterial
        {
            // The registry lookup runs on every read; nothing is cached here.
            get { return Dictionaries.ConsumableMaterial.Get(Model.ConsumableMaterialId); }
            set
            {
                // The early exit covers only a non-null value with the same id. Assigning null
                // therefore always stores id 0 and raises PropertyChanged, even when the id is
                // already 0.
                if (value != null && Model.ConsumableMaterialId == value.Id) { return; }

                Model.ConsumableMaterialId = value?.Model.Id ?? 0;
                OnPropertyChanged("ConsumableMaterial");
            }
        }

        public decimal SpendingAmount
        {
            get { return Model.SpendingAmount; }
            set
            {
                if (Model.SpendingAmount == value) { return; }
                Model.SpendingAmount = value;
                OnPropertyChanged("SpendingAmount");
            }
        }

        public ConsumableMultiplier SpendingAmountMultiplier
        {
            get { return Model.SpendingAmountMultiplier; }
            set
            {
                if (Model.SpendingAmountMultiplier == value) { return; }
                Model.SpendingAmountMultiplier = value;
                OnPropertyChanged("SpendingAmountMultiplier");
            }
        }

        public long? RoomTypeId
        {
            get { return Model.RoomTypeId; }
            set
            {
                if (Model.RoomTypeId == value) { return; }
                Model.RoomTypeId = value;
                OnPropertyChanged("RoomTypeId");
            }
        }

        public CleaningTypeConsumableMaterialViewModel(DictionaryRegistry dictionaries, CleaningTypeConsumableMaterial model)
            : base(dictionaries)
        {
            UpdateModel(model);
        }
    }
}
