using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract]
    public class FolioSettings
    {
        /// <summary>
        /// Payments are fiscalized with the services they pay for (through an invoice).
        /// </summary>
        [DataMember]
        public bool? RequireDetailedFiscalization { get; set; }

        /// <summary>
        /// A receipt gets one line for all services.
        /// </summary>
        [DataMember]
        public bool? FiscalizeAllAsSingleItem { get; set; }
    }
}
