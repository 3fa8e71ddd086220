/*
 * Time units Hour to Month and range ends From and To, serialized by member name.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Shared
{
    [DataContract]
    public enum DateInterval
    {
        [EnumMember] Hour,
        [EnumMember] Day,
        [EnumMember] Week,
        [EnumMember] Month,
        [EnumMember] From,
        [EnumMember] To,
    }
}
