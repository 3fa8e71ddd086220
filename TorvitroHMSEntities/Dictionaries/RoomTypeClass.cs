/*
 * Room type class entries: system codes for the built-in classes, and the room types that use each
 * class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RoomTypeClass : PropertySpecificDictionary
    {
        public const string SysGuest = "GUEST";

        /// <summary>
        /// Alias with the same code as SysGuest, so either constant matches the same record.
        /// </summary>
        public const string SysRoom = SysGuest;

        public const string SysComposite = "COMPOS";

        public const string SysComponent = "COMPON";

        public const string SysHouse = "HOUSE";

        public const string SysLodging = "LODGING";

        /// <summary>
        /// Back-links to room types of this class; IsReference lets these cycles serialize without
        /// looping.
        /// </summary>
        [DataMember]
        public virtual List<RoomType> UsedInRoomTypes { get; set; }
    }
}
