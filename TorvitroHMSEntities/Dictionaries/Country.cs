/*
 * A country entry with full name, Alfa2, Alfa3 and NumericalCode. Each country belongs to exactly
 * one CountryType through the non-nullable CountryTypeId.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Country : PropertySpecificDictionary
    {
        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Alfa2 { get; set; }

        [DataMember]
        public string Alfa3 { get; set; }

        [DataMember]
        public string NumericalCode { get; set; }

        [DataMember]
        public long CountryTypeId { get; set; }

        [DataMember]
        public virtual CountryType CountryType { get; set; }
    }
}
