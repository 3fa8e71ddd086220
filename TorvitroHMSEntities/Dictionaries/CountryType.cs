/*
 * Groups countries into types. The constants are the codes of the three built-in types, and
 * Countries is the reverse of Country.CountryTypeId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class CountryType : PropertySpecificDictionary
    {
        public const string SysResident = "RESIDENT";

        public const string SysCis = "CIS";

        public const string SysForeign = "FOREIGN";

        [DataMember]
        public virtual List<Country> Countries { get; set; }
    }
}
