using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Device (key encoder, document scanner...) attached to the system through a device interface.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ExternalDevice : PropertySpecificDictionary
    {
        [DataMember]
        public long ExternalDeviceInterfaceId { get; set; }

        [DataMember]
        public virtual ExternalDeviceInterface ExternalDeviceInterface { get; set; }

        [DataMember]
        public long? WorkstationId { get; set; }

        [DataMember]
        public virtual Workstation Workstation { get; set; }

        [DataMember]
        public string ConfigurationXml { get; set; }
    }
}
