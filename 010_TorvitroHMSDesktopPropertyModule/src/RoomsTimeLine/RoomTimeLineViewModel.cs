/*
 * Represents one room occupation on the timeline as an appointment, taking its time span and room
 * id directly from a RoomOccupationInfo model. An occupation may carry a reservation, a repair
 * request or a lodging reservation. Each of these gets a view model built lazily, and only when
 * the model holds that part. Lookups for the current room and for the relocation source and target
 * rooms go through the context's dictionary registry and are cached after the first non-null
 * result.
 */
using Torvitro.HMS.BL.Contracts.Events;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine;

using System;
using System.Runtime.CompilerServices;
namespace Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine
{
    public class RoomTimeLineViewModel :
        ContextAwareViewModel<RoomOccupationInfo>, IAppointment
    {
        private RepairRequestInfoViewModel _repairRequestInfo;
        private ReservationDtoViewModel _reservationInfo;
        private LodgingReservationInfoViewModel _lodgingReservationInfo;
        private RoomViewModel _currentRoom;
        private RoomViewModel _prevRoom;
        private RoomViewModel _nextRoom;

        public RoomTimeLineViewModel(RoomOccupationInfo model, TimeLineListViewModel list, ViewModelContext context)
            : base(context)
        {
            List = list;
            UpdateModel(model);
        }

        #region IAppointment Memebers
        public ReservationDtoViewModel ReservationInfo
        {
            get
            {
                // Built once on first access. It stays null while the model has no reservation,
                // and the check is repeated on later reads.
                if (_reservationInfo == null && Model.ReservationInfo != null)
                {
                    _reservationInfo = new ReservationDtoViewModel(Model.ReservationInfo, Context);
                }
                return _reservationInfo;
            }
        }

        public RepairRequestInfoViewModel RepairRequestInfo
        {
            get
            {
                if (_repairRequestInfo == null && Model.RepairRequest != null)
                {
                    _repairRequestInfo = new RepairRequestInfoViewModel(Model.RepairRequest, Context);
                }
                return _repairRequestInfo;
            }
        }

        public LodgingReservationInfoViewModel LodgingReservationInfo
        {
            get
            {
                if (_lodgingReservationInfo == null && Model.LodgingReservation != null)
                {
                    // The model's lodging reservation is first converted by
                    // LodgingReservationDtoHelper and then wrapped.
                    _lodgingReservationInfo = new LodgingReservationInfoViewModel(LodgingReservationDtoHelper.GetLodgingReservation(Model.LodgingReservation), Context);
                }
                return _lodgingReservationInfo;
            }
        }

        public DateTime DateTimeFrom { get { return Model.DateTimeFrom; } }
        public DateTime DateTimeTo { get { return Model.DateTimeTo; } }

        public long RoomId { get { return Model.RoomId; } }

        public RoomViewModel CurrentRoom { get { return _currentRoom ?? (_currentRoom = Context.Dictionaries.Room.Get(RoomId)); } }

        public RoomViewModel PrevRoom { get { return _prevRoom ?? (_prevRoom = Context.Dictionaries.Room.Get(Model.RelocatingFromRoomId)); } }

        /// <summary>
        /// Shows the source room with a trailing arrow, e.g. code A12 gives "A12→". It is null when
        /// there is no source room or the room has no code.
        /// </summary>
        public string PrevRoomText { get { return PrevRoom?.Code != null ? PrevRoom?.Code + "→" : null; } }

        public RoomViewModel NextRoom { get { return _nextRoom ?? (_nextRoom = Context.Dictionaries.Room.Get(Model.RelocatingToRoomId)); } }

        /// <summary>
        /// Mirrors PrevRoomText for the target room, e.g. "→A14".
        /// </summary>
        public string NextRoomText { get { return NextRoom?.Code != null ? "→" + NextRoom?.Code : null; } }

        public RoomTimeLineViewModel Self { get { return this; } }

        public string DatesInfoString { get { return string.Format("{0:dd.MM.yyyy HH:mm} - {1:dd.MM.yyyy HH:mm}", DateTimeFrom, DateTimeTo); } }

        /// <summary>
        /// Begin and End repeat the model's span to satisfy the appointment contract.
        /// </summary>
        public DateTime Begin { get { return DateTimeFrom; } }

        public DateTime End { get { return Model.DateTimeTo; } }
        #endregion IAppointment Members

        public TimeLineListViewModel List { get; private set; }

        public override string ToString()
        {
            // Reservation parts use null-conditional access, so occupations without a reservation
            // still format, with those fields left empty.
            return $"roomId:{RoomId}, begin:{Begin}, end:{End}, name:{ReservationInfo?.Name}, genericNo:{ReservationInfo?.GenericNo}, id:{ReservationInfo?.Id}";
        }
    }
}
