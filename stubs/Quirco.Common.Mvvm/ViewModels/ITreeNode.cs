// Stand-in for the Quirco MVVM framework: a node of a tree shown by tree controls.
using System.Collections.Generic;

namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ITreeNode
    {
        ITreeNode ParentNode { get; }

        IEnumerable<object> ChildNodes { get; }

        string Name { get; }
    }
}
