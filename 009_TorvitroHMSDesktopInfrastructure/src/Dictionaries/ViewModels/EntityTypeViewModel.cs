/*
 * Exposes an EntityType dictionary entry for binding, with an editable Description that also
 * serves as the entry's display name.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника EntityType
    /// </summary>
    public class EntityTypeViewModel : PropertySpecificDictionaryViewModel<Torvitro.HMS.Entities.Dictionaries.EntityType>
    {
        public string Description
        {
            get { return Model.Description; }
            set
            {
                // Assigning the current text again returns early, so no change notification is
                // raised.
                if (Model.Description == value) return;
                Model.Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Replaces the base display name with Description, but changing Description raises only
        /// "Description", so bindings to DisplayName are not notified.
        /// </summary>
        public override string DisplayName
        {
            get { return Description; }
        }

        public EntityTypeViewModel(Torvitro.HMS.Entities.Dictionaries.EntityType model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
