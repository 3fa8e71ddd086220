using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>A dictionary (reference list) changed on the server.</summary>
    [DataContract]
    public class DictionaryEntityChangedEvent : IEvent
    {
        /// <summary>Full name of the dictionary entity type.</summary>
        [DataMember]
        public string EntityTypeName { get; set; }
    }
}
