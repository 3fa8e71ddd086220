using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Consumable material spent by one cleaning of this type, optionally only for one room type.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CleaningTypeConsumableMaterial : TorvitroEntity
    {
        [DataMember]
        public long CleaningTypeId { get; set; }

        [DataMember]
        public virtual CleaningType CleaningType { get; set; }

        [DataMember]
        public long ConsumableMaterialId { get; set; }

        [DataMember]
        public long? RoomTypeId { get; set; }

        [DataMember]
        public decimal SpendingAmount { get; set; }

        [DataMember]
        public ConsumableMultiplier SpendingAmountMultiplier { get; set; }
    }
}
