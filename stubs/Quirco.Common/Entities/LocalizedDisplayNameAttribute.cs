// Stand-in for the Quirco framework (Quirco.Common): a display name given in the source language
// and shown translated.
using System;
using System.ComponentModel;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Entities
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string displayName)
            : base(displayName)
        {
        }

        public override string DisplayName => SimpleLocalizerMixin.Loc(DisplayNameValue);
    }
}
