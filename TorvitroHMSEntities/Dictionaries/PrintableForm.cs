/*
 * Printable form entry that names the data the form is built from, a report URI, and whether the
 * form opens in Word.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class PrintableForm : PropertySpecificDictionary
    {
        [DataMember]
        public PrintableFormDtoType DtoType { get; set; }

        [DataMember]
        public string ReportUri { get; set; }

        [DataMember]
        public bool OpenInWord { get; set; }
    }
}
