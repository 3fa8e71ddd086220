using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomGrid
{
    /// <summary>
    /// The room state and tag changes the grid sends to the server for the selected rooms.
    /// </summary>
    public partial class RoomGridListViewModel
    {
        /// <summary>
        /// The grid shows the new states once saved; the selection is cleared.
        /// </summary>
        private void FireRoomStateChangeCommand(RoomStateRequest request)
        {
            _context.TaskManager.Execute(new Operation<Room[]>("Saving room state".Loc(), _propertyService.SetRoomStateAsync(request)),
                rooms => RefreshRoomsAndClearSelection(), _context.ExceptionHandler);
        }

        /// <summary>
        /// Adds the tags chosen in SelectedRoomsTags to the selected rooms, or removes them. The
        /// grid reads the tags from the room dictionary, which brings them when it reloads.
        /// </summary>
        private void SetRoomsTags(bool deleteTags)
        {
            _context.TaskManager.Execute(new Operation("Saving room tags".Loc(),
                _propertyService.SetRoomsTagsAsync(SelectedRooms.Select(r => r.Room.Id).ToList(), SerializedTagsWrapper.SerializedTags, deleteTags)),
                ClearSelectedRooms, _context.ExceptionHandler);
        }
    }
}
