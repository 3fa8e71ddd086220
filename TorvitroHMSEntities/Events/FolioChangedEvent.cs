/*
 * Event carrying the Id of a changed folio to subscribed clients.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>A folio changed.</summary>
    [DataContract]
    public class FolioChangedEvent : IEvent
    {
        [DataMember]
        public long FolioId { get; set; }
    }
}
