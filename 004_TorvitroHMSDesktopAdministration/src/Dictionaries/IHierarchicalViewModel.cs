using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// A dictionary row that sits in a parent/child tree of rows of the same kind.
    /// </summary>
    public interface IHierarchicalViewModel<TViewModel, TModel>
    {
        TViewModel Parent { get; set; }

        IEnumerable<TViewModel> ChildItems { get; }
    }
}
