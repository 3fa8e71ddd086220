/*
 * A sealed view model for one link between a tag group and an entity type. It stores both ids on
 * the entity and resolves each through the dictionary registry. Its display name comes from the
 * linked entity type.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class TagGroupEntityTypeViewModel : DictionariesAwareViewModel<TagGroupEntityType>, IHasDisplayName
    {
        public TagGroupEntityTypeViewModel(TagGroupEntityType model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public long TagGroupId
        {
            get { return Model.TagGroupId; }
            set
            {
                // Identical ids are ignored, so resetting the same value raises no notification.
                if (Model.TagGroupId == value)
                    return;
                Model.TagGroupId = value;
                OnPropertyChanged(() => TagGroupId);
            }
        }

        public long EntityTypeId
        {
            get { return Model.EntityTypeId; }
            set
            {
                if (Model.EntityTypeId == value)
                    return;
                Model.EntityTypeId = value;
                OnPropertyChanged(() => EntityTypeId);
            }
        }

        /// <summary>
        /// Each read performs a fresh registry lookup, so the result follows the current
        /// TagGroupId.
        /// </summary>
        public TagGroupViewModel TagGroupViewModel => Dictionaries.TagGroup.Get(TagGroupId);
                
        public EntityTypeViewModel EntityTypeViewModel => Dictionaries.EntityType.Get(EntityTypeId);
        
        /// <summary>
        /// Reads through the entity type lookup, so its result changes whenever EntityTypeId
        /// changes.
        /// </summary>
        public string DisplayName => EntityTypeViewModel.DisplayName;
    }
}
