/*
 * Serializable visa and migration card details: the visa's type, series, number and multiplicity,
 * its decision, issue, begin and expiry dates, the territory, the entry goal and entrance
 * checkpoint, the CrossBoardPassDate, and the migration card's series, number, arrival and
 * departure dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// IsReference makes the serializer write an instance shared by several objects once and refer
    /// to it after that.
    /// </summary>
    [DataContract(IsReference = true)]
    public class VisaData : TaggedEntity
    {
        [DataMember]
        public long? VisaTypeId { get; set; }

        [DataMember]
        public VisaType VisaType { get; set; }

        [DataMember]
        public string VisaSeries { get; set; }

        [DataMember]
        public string VisaNumber { get; set; }

        [DataMember]
        public DateTime? VisaIssueDate { get; set; }

        [DataMember]
        public DateTime? VisaExpireDate { get; set; }

        [DataMember]
        public DateTime? DecisionDate { get; set; }

        [DataMember]
        public string Territory { get; set; }

        /// <summary>
        /// EntryGoalId and EntranceCheckpointId are bare ids with no navigation property here,
        /// unlike VisaTypeId, which is paired with VisaType.
        /// </summary>
        [DataMember]
        public long? EntryGoalId { get; set; }

        [DataMember]
        public long? EntranceCheckpointId { get; set; }

        [DataMember]
        public DateTime? CrossBoardPassDate { get; set; }

        [DataMember]
        public string MigrationCardSeries { get; set; }

        [DataMember]
        public string MigrationCardNumber { get; set; }

        [DataMember]
        public DateTime? MigrationCardArrivalDate { get; set; }

        [DataMember]
        public DateTime? MigrationCardDepartureDate { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public DateTime? VisaBeginDate { get; set; }

        [DataMember]
        public VisaMultiplicity VisaMultiplicity { get; set; }

        [DataMember]
        public string Notes { get; set; }
    }
}
