// Stand-in for the Quirco MVVM framework: a list that tells when its selected item changes.
using System;

namespace Quirco.Common.Mvvm.Collections
{
    public interface ISelectionAware
    {
        object SelectedItem { get; }

        event EventHandler SelectedItemChanged;
    }
}
