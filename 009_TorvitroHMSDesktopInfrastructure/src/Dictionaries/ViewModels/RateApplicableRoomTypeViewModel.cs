/*
 * Wraps the link between a rate and a room type for editing. It stores only the room type id and
 * resolves the room type view model from the shared dictionaries on each read, with no caching.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateApplicableRoomTypeViewModel : DictionariesAwareViewModel<RateApplicableRoomType>, IHasDisplayName
    {

        public RateApplicableRoomTypeViewModel(RateApplicableRoomType model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public RoomTypeViewModel RoomType
        {
            get { return Dictionaries.RoomType.Get(Model.RoomTypeId); }
            set
            {
                // Null always passes the check and stores id 0. Any other value is written only
                // when its id differs.
                if (value == null || Model.RoomTypeId != value.Id)
                {
                    Model.RoomTypeId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged(()=>RoomType);
                }
            }
        }

        public string DisplayName
        {
            // Needs RoomType to resolve; with an id that is not in the dictionary, RoomType is
            // null and this throws.
            get { return RoomType.DisplayName; }
        }
    }
}
