// Stand-in for the Quirco framework (Quirco.Common): the standard Required check with its message
// shown translated.
using System;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Entities.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class RequiredAttribute : System.ComponentModel.DataAnnotations.RequiredAttribute
    {
        public override string FormatErrorMessage(string name)
        {
            return string.Format(SimpleLocalizerMixin.Loc(ErrorMessageString), name);
        }
    }
}
