// Stand-in for the Quirco MVVM framework's code annotations: marks the method that raises
// PropertyChanged.
using System;

namespace Quirco.Common.Mvvm.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
