/*
 * A cleaning type entry with a description, a refusal flag, the materials one cleaning consumes
 * and the assignments that use it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class CleaningType : PropertySpecificDictionary
    {
        /// <summary>
        /// Fixed codes for the built-in dry and spring cleaning types.
        /// </summary>
        public const string SysDryClean = "DRYCLN";

        public const string SysSpringClean = "SPRCLN";

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool AllowRefusal { get; set; }

        [DataMember]
        public virtual List<CleaningTypeConsumableMaterial> ConsumableMaterials { get; set; }

        /// <summary>
        /// The reverse of CleaningAssignment.CleaningTypeId.
        /// </summary>
        [DataMember]
        public virtual List<CleaningAssignment> UsedInCleaningAssignments { get; set; }
    }
}
