/*
 * A custom field definition: its value type, placement, read-only flag, PerLine count and
 * validation kind string. List fields keep their choices in CustomValues.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class CustomField : PropertySpecificDictionary
    {
        [DataMember]
        public CustomFieldType CustomFieldType { get; set; }

        [DataMember]
        public CustomFieldPlacement CustomFieldPlacement { get; set; }

        [DataMember]
        public bool IsReadonly { get; set; }

        [DataMember]
        public int PerLine { get; set; }

        [DataMember]
        public string ValidationKind { get; set; }

        /// <summary>
        /// The reverse of CustomDictionaryValue.CustomFieldId.
        /// </summary>
        [DataMember]
        public virtual List<CustomDictionaryValue> CustomValues { get; set; }
    }
}
