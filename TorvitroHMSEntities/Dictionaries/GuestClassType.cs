/*
 * Guest classes numbered implicitly from Adult = 0. The members run in groups: numbered children,
 * guest positions, gender, children by service count with and without the main place, and age
 * bands.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Class of guest a price matrix column is for.
    /// </summary>
    public enum GuestClassType
    {
        Adult,
        ChildrenOnMainPlace,
        Child1,
        Child2,
        Child3,
        Child4,
        Child5,
        Guest2,
        Guest3,
        Guest4,
        Guest5,
        Guest6,
        Standard,
        Male,
        Female,
        ChildrenWithNoService,
        ChildrenWith1Service,
        ChildrenWith2Service,
        ChildrenWith3Service,
        ChildrenWith4Service,
        ChildrenWithUndefinedService,
        ChildrenWithNoMainPlaceService,
        ChildrenWith1MainPlaceService,
        ChildrenWith2MainPlaceService,
        ChildrenWith3MainPlaceService,
        ChildrenWith4MainPlaceService,
        ChildrenWithUndefinedMainPlaceService,
        ChildrenBoy0To2,
        ChildrenBoyWithPlace0To2,
        ChildrenMaleChild2To6,
        ChildrenMaleWithPlaceChild2To6,
        ChildrenFemaleChild2To6,
        ChildrenFemaleWithPlaceChild2To6,
        ChildrenBoyTeen13,
        ChildrenBoysWithPlaceTeen6To13,
        ChildrenGirlTeen13,
        ChildrenGirlsWithPlaceTeen6To13,
        /// <summary>
        /// Adults is an alias of Adult, so both names store 0; inserting a member above it shifts
        /// every later stored number.
        /// </summary>
        Adults = Adult
    }
}
