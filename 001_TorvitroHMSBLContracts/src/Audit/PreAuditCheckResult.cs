/*
 * Holds the outcome of one pre-audit check: its name, severity, free-text details and whether the
 * user has confirmed it. The constructor overloads fill in one, two or three of the first three
 * fields and leave the rest at their defaults.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Audit
{
    [DataContract]
    public class PreAuditCheckResult
    {
        [DataMember]
        public string CheckName { get; set; }

        [DataMember]
        public AuditCheckSeverityLevel SeverityLevel { get; set; }

        [DataMember]
        public string Details { get; set; }

        [DataMember]
        public bool HasConfirmed { get; set; }

        public PreAuditCheckResult()
        {
        }

        public PreAuditCheckResult(string checkName)
        {
            CheckName = checkName;
        }

        public PreAuditCheckResult(string checkName, AuditCheckSeverityLevel severityLevel)
        {
            CheckName = checkName;
            SeverityLevel = severityLevel;
        }

        public PreAuditCheckResult(string checkName, AuditCheckSeverityLevel severityLevel, string details)
        {
            CheckName = checkName;
            SeverityLevel = severityLevel;
            Details = details;
        }

        /// <summary>
        /// Produces "name (severity): details". A null name or details becomes empty text in this
        /// output.
        /// </summary>
        public override string ToString()
        {
            return $"{CheckName} ({SeverityLevel}): {Details}";
        }
    }
}
