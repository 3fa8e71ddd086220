/*
 * Presents one equipment entry of a room type by resolving its ServiceItemId through the
 * dictionary registry.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoomTypeEquipmentViewModel : DictionariesAwareViewModel<RoomTypeEquipment>, IHasDisplayName
    {
        #region Constructor

        public RoomTypeEquipmentViewModel(RoomTypeEquipment model, DictionaryRegistry dictionaries)
            : base(dictionaries)
        {
            UpdateModel(model);
        }

        #endregion

        /// <summary>
        /// Looked up on each read rather than cached, so the text follows the current dictionary
        /// entry.
        /// </summary>
        public string DisplayName => Dictionaries.ServiceItem.Get(Model.ServiceItemId).Name;

        public ServiceItemViewModel ServiceItem => Dictionaries.ServiceItem.Get(Model.ServiceItemId);
    }
}
