/*
 * Wraps a tag for display and editing. The owning group is resolved by id through the shared
 * dictionary, a border colour is derived from the tag colour, and an Emoji value is kept only on
 * the view model.
 */
using System.Windows;
using System.Windows.Media;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.WPF;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TagViewModel : PropertySpecificDictionaryViewModel<Tag>
    {
        public Color BorderColor
        {
            get
            {
                // A transparent tag gets a fixed Silver border; any other colour has its lightness
                // changed by a factor of 0.85.
                if (Color != Colors.Transparent)
                {
                    return WpfRenderUtil.ChangeLightness(Color, 0.85f);
                }
                return Colors.Silver;
            }
        }

        public TagGroupViewModel TagGroup
        {
            // The group is looked up on every read, so it always reflects the current TagGroupId.
            get { return Dictionaries.TagGroup.Get(Model.TagGroupId); }
            set
            {
                // A null value always passes the check and sets the id to 0; a non-null value only
                // writes when its id differs. Only "TagGroup" is raised here, not "TagGroupId".
                if (value == null || Model.TagGroupId != value.Id)
                {
                    Model.TagGroupId = value == null ? 0 : (long) value.Model.Id;
                    OnPropertyChanged("TagGroup");
                }
            }
        }

        public long TagGroupId
        {
            get { return Model.TagGroupId; }
            set
            {
                if (Model.TagGroupId == value)
                    return;

                Model.TagGroupId = value;
                OnPropertyChanged("TagGroupId");
            }
        }

        public override string DisplayName
        {
            get { return Name; }
        }

        public float SortOrder
        {
            get { return Model.SortOrder; }
        }

        public TagViewModel(Tag model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        /// <summary>
        /// The emoji is not stored on the model, and its setter raises a change even when the value
        /// is the same.
        /// </summary>
        private string _emoji;
        public string Emoji
        {
            get { return _emoji; }
            set
            {
                _emoji = value;
                OnPropertyChanged("Emoji");
            }
        }
    }
}
