// Stand-in for the Quirco framework (Quirco.Common): a condition under which the managed fields of
// a class may be required. Name is the key, Code its text for the administrator.
using System;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ManagedRequirementFieldCondition : Attribute
    {
        public ManagedRequirementFieldCondition(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; }

        public string Code { get; }
    }
}
