/*
 * Shows a room type's link to an access area under that access area's name. It takes only the
 * dictionary registry, not a full context, and looks the name up by AccessAreaId on every read.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class RoomTypeAccessAreaViewModel :
        DictionariesAwareViewModel<RoomTypeAccessArea>, IHasDisplayName
    {
        #region Constructor

        public RoomTypeAccessAreaViewModel(RoomTypeAccessArea model, DictionaryRegistry dictionaries)
            : base(dictionaries)
        {
            UpdateModel(model);
        }

        #endregion

        #region IHasDisplayName

        /// <summary>Название</summary>
        public string DisplayName => Dictionaries.AccessArea.Get(Model.AccessAreaId).Name;

        #endregion
    }
}
