/*
 * Guest class dictionary entry that combines a GuestClassType, an optional age range and placement
 * flags. It also carries a static check for children types settled on the main place and a nested
 * set of system class codes. IsSpecifiedChildrenOnMainPlace looks only at the type value it is
 * given, not at any instance, so it can be called before a GuestClass is loaded.
 */
using System.Runtime.Serialization;
using Quirco.Common.Entities;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class GuestClass : PropertySpecificDictionary
    {
        [DataMember]
        public GuestClassType GuestClassType { get; set; }

        /// <summary>
        /// Both age bounds are nullable, so a range can be left open on either side.
        /// </summary>
        [DataMember]
        public int? AgeFrom { get; set; }

        [DataMember]
        public int? AgeTo { get; set; }

        [DataMember]
        public bool NoPlace { get; set; }

        [DataMember]
        public bool DoSettleOnMainPlace { get; set; }

        /// <summary>
        /// Children classes that are settled on a main place when the rate says so.
        /// </summary>
        public static bool IsSpecifiedChildrenOnMainPlace(GuestClassType guestClassType)
        {
            // Returns true only for the six ChildrenWith...MainPlaceService members (no, 1 to 4,
            // and undefined service). ChildrenOnMainPlace and the ChildrenWith...Service members
            // without MainPlace return false. For example, ChildrenWith2MainPlaceService gives
            // true and ChildrenWith2Service gives false.
            return guestClassType == GuestClassType.ChildrenWith1MainPlaceService
                   || guestClassType == GuestClassType.ChildrenWith2MainPlaceService
                   || guestClassType == GuestClassType.ChildrenWith3MainPlaceService
                   || guestClassType == GuestClassType.ChildrenWith4MainPlaceService
                   || guestClassType == GuestClassType.ChildrenWithNoMainPlaceService
                   || guestClassType == GuestClassType.ChildrenWithUndefinedMainPlaceService;
        }

        /// <summary>
        /// System children classes; their codes are the Code and SystemCode of the seeded guest classes.
        /// </summary>
        [DataContract]
        public class Kind : EntityEnum<Kind>
        {
            /// <summary>
            /// Each Kind pairs a code with a display name through the EntityEnum base.
            /// </summary>
            public static readonly Kind Child1 = new Kind("CHILD1", "Child 1");
            public static readonly Kind Child2 = new Kind("CHILD2", "Child 2");
            public static readonly Kind Child3 = new Kind("CHILD3", "Child 3");
            public static readonly Kind Child4 = new Kind("CHILD4", "Child 4");
            public static readonly Kind Child5 = new Kind("CHILD5", "Child 5");
            public static readonly Kind Adults = new Kind("ADULTS", "Adults");

            public Kind()
            {
            }

            public Kind(string code, string name)
                : base(code, name)
            {
            }
        }
    }
}
