/*
 * Tag group entry: its kind, whether several tags may be chosen, its tags, the entity types it
 * applies to, and department ids kept as comma-separated text with an array view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TagGroup : PropertySpecificDictionary
    {
        [DataMember]
        public TagGroupType TagGroupType { get; set; }

        [DataMember]
        public bool IsMultipleChoiceAllowed { get; set; }

        [DataMember]
        public string DepartmentIds { get; set; }

        [DataMember]
        public virtual List<Tag> Tags { get; set; }

        [DataMember]
        public virtual List<TagGroupEntityType> TagGroupEntityTypes { get; set; }

        /// <summary>
        /// DepartmentIds (comma-separated) as ids.
        /// </summary>
        [NotMapped]
        public long[] DepartmentIdsArray
        {
            get
            {
                // Empty text gives an empty array, not null. Empty entries are dropped, so "3,,5,"
                // gives [3, 5]; a non-numeric entry makes long.Parse throw.
                return string.IsNullOrEmpty(DepartmentIds)
                    ? new long[0]
                    : DepartmentIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();
            }
            // An empty array stores null, which the getter reads back as an empty array.
            set { DepartmentIds = value == null || value.Length == 0 ? null : string.Join(",", value); }
        }
    }
}
