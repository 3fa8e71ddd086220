using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>A night audit step that concerns the whole property rather than a room, reservation or group.</summary>
    [DataContract]
    public enum AuditActionType
    {
        [EnumMember]
        [Description("Смена отельной даты")]
        ChangeHotelDate = 0
    }
}
