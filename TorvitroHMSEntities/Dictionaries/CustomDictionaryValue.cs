/*
 * Each value belongs to exactly one custom field through the required CustomFieldId and pairs a
 * Code with a display Value. IsActive flags whether the value is in use.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// One value of a list-type custom field.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CustomDictionaryValue : TorvitroEntity
    {
        [DataMember]
        public long CustomFieldId { get; set; }

        [DataMember]
        public virtual CustomField CustomField { get; set; }

        /// <summary>
        /// GetValueBasedOnFieldType returns Code or Value depending on its codeForListValue
        /// argument.
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }
}
