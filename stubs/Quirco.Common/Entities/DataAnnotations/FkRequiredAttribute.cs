// Stand-in for the Quirco framework (Quirco.Common): a foreign key that must point somewhere, so
// neither null nor 0 passes.
using System;
using System.ComponentModel.DataAnnotations;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class FkRequiredAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return value != null && Convert.ToInt64(value) != 0;
        }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(SimpleLocalizerMixin.Loc(ErrorMessageString), name);
        }
    }
}
