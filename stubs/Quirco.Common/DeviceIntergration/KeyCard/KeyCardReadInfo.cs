// Stand-in for the Quirco device integration library: what was read from a key card.
using System.Runtime.Serialization;

namespace Quirco.Common.DeviceIntergration.KeyCard
{
    [DataContract]
    public class KeyCardReadInfo : KeyCardInfo
    {
    }
}
