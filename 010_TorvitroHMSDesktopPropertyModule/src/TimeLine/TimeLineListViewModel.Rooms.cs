namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    using System.Collections.Generic;
    using System.Linq;
    using Torvitro.HMS.BL.Contracts.PropertyService;
    using Torvitro.HMS.BL.Contracts.Rooms;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.Events;
    using Quirco.Common.Infrastructure.Operations;

    /// <summary>
    /// Loading of the rooms (the rows) and of the day indicators that go with the loaded
    /// occupations, and the room state and tag changes sent to the server.
    /// </summary>
    public partial class TimeLineListViewModel
    {
        /// <summary>
        /// The occupations are bound to the rooms already shown; the rooms themselves are loaded
        /// again only while they are marked not loaded. The day indicators follow the filter dates.
        /// </summary>
        protected override void OnDataLoaded(ICollection<RoomOccupationInfo> sourceCollection)
        {
            base.OnDataLoaded(sourceCollection);

            if (_areRoomsLoaded && AvailableRooms != null)
                BindAppointmentsToResources(AvailableRooms, this);
            else
                LoadRooms();

            Context.TaskManager.Execute(new Operation<List<DailyPropertyStats>>(Loc("Loading daily statistics"),
                _propertyService.GetDailyPropertyStatisticsAsync(new DailyPropertyStatsFilter
                {
                    PropertyId = Filter.Model.PropertyId,
                    DateFrom = Filter.DateFrom,
                    DateTo = Filter.DateTo
                })), OnDailyStatsLoaded, OnError);
        }

        private void LoadRooms()
        {
            Context.TaskManager.Execute(new Operation<List<RoomInfo>>(Loc("Loading rooms"), _propertyService.GetRoomCurrentStatusAsync(Filter.Model)), OnRoomInfoLoaded, OnError);
        }

        /// <summary>
        /// A server notice about rooms shown here reloads the rooms, so their states and cleaning
        /// statuses stay current; the occupations are kept.
        /// </summary>
        private void RoomStatusChanged(RoomStatusChangedEvent e)
        {
            if (AvailableRooms != null && e.Rooms != null && e.Rooms.Any(room => AvailableRooms.Any(r => r.RoomId == room.Id)))
                LoadRooms();
        }

        /// <summary>
        /// Callers mark the rooms not loaded first, so the reload after the change brings their new
        /// state.
        /// </summary>
        private void FireRoomStateChangeCommand(RoomStateRequest request)
        {
            Context.TaskManager.Execute(new Operation<Room[]>(Loc("Saving room state"), _propertyService.SetRoomStateAsync(request)), rooms => Refresh(true), OnError);
        }

        /// <summary>
        /// Adds the tags chosen in SelectedRoomsTags to the selected rooms, or removes them.
        /// </summary>
        private void SetRoomsTags(bool deleteTags)
        {
            _areRoomsLoaded = false;
            Context.TaskManager.Execute(new Operation(Loc("Saving room tags"),
                _propertyService.SetRoomsTagsAsync(SelectedRooms.Select(r => r.RoomId).ToList(), SerializedTagsWrapper.SerializedTags, deleteTags)),
                () => Refresh(true), OnError);
        }
    }
}
