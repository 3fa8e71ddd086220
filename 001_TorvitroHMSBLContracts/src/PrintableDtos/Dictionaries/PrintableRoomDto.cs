/*
 * Builds a print-ready view of a room from the dictionary registry: the base fields from the room
 * entry, the room and room type comments, the room's location, and the topmost location reached by
 * following parent links.
 */
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Dictionaries
{
    /// <summary>
    /// Комната из словаря
    /// </summary>
    public class PrintableRoomDto : DictionaryEntityDto
    {
        // For xml seriazation
        private PrintableRoomDto() { }

        /// <summary>
        /// With a null roomId the base receives the entry fetched for id 0, and the constructor
        /// returns before setting any other property, leaving them null.
        /// </summary>
        public PrintableRoomDto(IDictionaryRegistry dictionaries, long? roomId) : base(dictionaries.GetById<Room>(roomId ?? 0))
        {
            if (roomId == null)
                return;
            var room = dictionaries.GetById<Room>(roomId.Value);

            {
                var roomType = dictionaries.GetById<RoomType>(room.RoomTypeId);
                // A room type missing from the registry leaves RoomTypeComment null instead of
                // throwing.
                this.RoomTypeComment = roomType?.Comment;
                this.Comment = room.Comment;
            }

            {
                var location = dictionaries.GetById<Location>(room.LocationId);
                // Example: room in L3, whose parent is L2, whose parent L1 has none; rootLocation
                // starts at L2, the loop climbs to L1 and stops. A location without a parent
                // leaves both root fields null rather than repeating itself.
                var rootLocation = location.ParentLocationId == null
                    ? null
                    : dictionaries.GetById<Location>(location.ParentLocationId.Value);
                while (rootLocation != null && rootLocation.ParentLocationId != null)
                {
                    rootLocation = dictionaries.GetById<Location>(rootLocation.ParentLocationId.Value);
                }
                this.LocationCode = location.Code;
                this.LocationName = location.Name;
                this.RootParentLocationCode = rootLocation?.Code;
                this.RootParentLocationName = rootLocation?.Name;
            }
        }

        public string Comment { get; private set; }

        public string RootParentLocationCode { get; set; }

        public string RootParentLocationName { get; set; }

        public string LocationCode { get; private set; }

        public string LocationName { get; private set; }

        public string RoomTypeComment { get; set; }
    }
}
