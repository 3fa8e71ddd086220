using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Availability
{
    /// <summary>
    /// The repair request that takes a room out of availability, as sent with the room row.
    /// </summary>
    [DataContract]
    public class OccupationItemRepairRequestDto
    {
    }
}
