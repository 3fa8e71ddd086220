/*
 * Holds the marketing classification of a booking-related record as five optional references:
 * market segment, track code, open code, geo code and booking source. Each is a nullable id paired
 * with a navigation property, so any of them may be left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// IsReference preserves object identity when serialized, so shared dictionary entries and
    /// cycles survive the round trip.
    /// </summary>
    [DataContract(IsReference = true)]
    public class MarketingData : TaggedEntity
    {
        [DataMember]
        public long? MarketSegmentId { get; set; }

        [DataMember]
        public MarketSegment MarketSegment { get; set; }

        [DataMember]
        public long? TrackCodeId { get; set; }

        [DataMember]
        public TrackCode TrackCode { get; set; }

        [DataMember]
        public long? OpenCodeId { get; set; }

        [DataMember]
        public OpenCode OpenCode { get; set; }

        [DataMember]
        public long? GeoCodeId { get; set; }

        [DataMember]
        public GeoCode GeoCode { get; set; }

        [DataMember]
        public long? BookingSourceId { get; set; }

        [DataMember]
        public BookingSource BookingSource { get; set; }
    }
}
