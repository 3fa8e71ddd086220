/*
 * Serializable set of five string-to-string dictionaries, carried in
 * ImportBookingsRequest.Mappings, one each for columns, room types, rates, rooms and logins. Any
 * of them is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    [DataContract]
    public class ImportBookingMapping
    {
        [DataMember]
        public Dictionary<string, string> ColumnMap { get; set; }

        [DataMember]
        public Dictionary<string, string> RoomTypeMap { get; set; }

        [DataMember]
        public Dictionary<string, string> RateMap { get; set; }

        [DataMember]
        public Dictionary<string, string> RoomMap { get; set; }

        [DataMember]
        public Dictionary<string, string> LoginsMap { get; set; }
    }
}
