/*
 * Wraps a room's link to an access area and displays it by the linked area's name, looked up in
 * the shared dictionary registry on every read.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class RoomAccessAreaViewModel : DictionariesAwareViewModel<RoomAccessArea>, IHasDisplayName
    {
        public RoomAccessAreaViewModel(RoomAccessArea model, DictionaryRegistry dictionaries) : base(dictionaries)
        {
            UpdateModel(model);
        }

        public string DisplayName => Dictionaries.AccessArea.Get(Model.AccessAreaId).Name;
    }
}
