// Stand-in for the Quirco MVVM framework: something that knows whether it has unsaved changes.
using System;

namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IChangesAware
    {
        bool HasChanges { get; set; }

        event EventHandler HasChangesChanged;
    }
}
