using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Border checkpoint where a foreign guest entered the country.
    /// </summary>
    [DataContract(IsReference = true)]
    public class EntranceCheckpoint : TorvitroEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string EntranceCheckpointCode { get; set; }

        [DataMember]
        public long EntranceCheckpointId { get; set; }
    }
}
