// Stand-in for the Quirco MVVM framework: shows any view model as a tree node, with a display
// name and children built on demand.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Mvvm.ViewModels
{
    public class TreeNodeDecoratorViewModel<T> : ViewModel, ITreeNode, IChildTreeNode
    {
        private readonly Func<T, string> _displayName;
        private readonly Func<TreeNodeDecoratorViewModel<T>, IEnumerable<ITreeNode>> _childrenBuilder;
        private List<object> _children;

        public TreeNodeDecoratorViewModel(T viewModel, Func<T, string> displayName, Func<TreeNodeDecoratorViewModel<T>, IEnumerable<ITreeNode>> childrenBuilder = null)
        {
            ViewModel = viewModel;
            _displayName = displayName;
            _childrenBuilder = childrenBuilder;
        }

        public T ViewModel { get; }

        public ITreeNode ParentNode { get; private set; }

        /// <summary>
        /// Children are built once, on first read, and get this node as their parent.
        /// </summary>
        public IEnumerable<object> ChildNodes
        {
            get
            {
                if (_children == null && _childrenBuilder != null)
                {
                    _children = _childrenBuilder(this).Cast<object>().ToList();
                    foreach (var child in _children.OfType<IChildTreeNode>())
                        child.SetParent(this);
                }
                return _children;
            }
        }

        void IChildTreeNode.SetParent(ITreeNode parent)
        {
            ParentNode = parent;
        }

        public string DisplayName => _displayName(ViewModel);

        string ITreeNode.Name => DisplayName;

        public override string ToString()
        {
            return DisplayName;
        }
    }

    internal interface IChildTreeNode
    {
        void SetParent(ITreeNode parent);
    }
}
