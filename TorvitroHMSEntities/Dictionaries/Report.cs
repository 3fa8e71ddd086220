/*
 * Report entry with a Uri, forming a tree: ParentReportId and ParentReport point up and
 * ChildReports lists the reports below; a null parent id marks a top-level report.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Report : DictionaryEntity
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public long? ParentReportId { get; set; }

        [DataMember]
        public virtual Report ParentReport { get; set; }

        [DataMember]
        public virtual List<Report> ChildReports { get; set; }
    }
}
