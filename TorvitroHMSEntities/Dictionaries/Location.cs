/*
 * Location entry that forms a tree: ParentLocationId is null for a root, ChildLocations lists the
 * locations directly below, and Rooms lists the rooms placed here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Location : PropertySpecificDictionary
    {
        [DataMember]
        public long? ParentLocationId { get; set; }

        [DataMember]
        public virtual Location ParentLocation { get; set; }

        [DataMember]
        public virtual List<Location> ChildLocations { get; set; }

        [DataMember]
        public virtual List<Room> Rooms { get; set; }
    }
}
