// Stand-in for the Quirco MVVM framework: marks a property that holds a child view model.
using System;

namespace Quirco.Common.Mvvm.ViewModels.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ChildViewModelAttribute : Attribute
    {
        public bool TrackInChangesAndErrorTracker { get; set; } = true;

        public ViewModelCleaningType CleaningType { get; set; }
    }
}
