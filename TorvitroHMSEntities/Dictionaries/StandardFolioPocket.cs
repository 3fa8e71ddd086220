/*
 * Folio pocket entry holding payer, printing and closing flags, and the folio types it applies to,
 * stored as one comma-separated string and exposed as an array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Standard pocket (window) of folios: who pays it and for which folio types it is created.
    /// </summary>
    [DataContract(IsReference = true)]
    public class StandardFolioPocket : PropertySpecificDictionary
    {
        /// <summary>
        /// Code of a built-in pocket.
        /// </summary>
        public const string SysHidden = "HIDDEN";

        [DataMember]
        public StandardFolioPocketPayer FolioPocketPayer { get; set; }

        [DataMember]
        public bool IsNonCashTransfer { get; set; }

        [DataMember]
        public bool IsPrintingByDefault { get; set; }

        [DataMember]
        public bool RequireZeroBalanceOnClose { get; set; }

        [DataMember]
        public string ApplicableFolioTypes { get; set; }

        [DataMember]
        public virtual List<Property> UsedInProperties { get; set; }

        /// <summary>
        /// ApplicableFolioTypes as folio types; null when none are set.
        /// </summary>
        [NotMapped]
        public FolioType[] ApplicableFolioTypesArray
        {
            get
            {
                // Null or empty text gives null, not an empty array. Each token goes through
                // Enum.Parse, so a token that is no FolioType name or number, including an empty
                // one from a doubled or trailing comma, throws. A new array is built on every
                // call, so editing it changes nothing until it is assigned back.
                return string.IsNullOrEmpty(ApplicableFolioTypes)
                    ? null
                    : ApplicableFolioTypes.Split(',').Select(s => (FolioType)Enum.Parse(typeof(FolioType), s)).ToArray();
            }
            // Null or empty array stores null; otherwise names are joined with commas and no
            // spaces, which the getter reads back.
            set { ApplicableFolioTypes = value == null || value.Length == 0 ? null : string.Join(",", value.Select(v => v.ToString())); }
        }
    }
}
