// Stand-in for the Quirco MVVM framework: marks a property that only serves the UI, so its
// changes do not count as changes of the view model.
using System;

namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UiAspectAttribute : Attribute
    {
    }
}
