// Stand-in for the Quirco MVVM framework: a node of a tree shown by tree controls.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ITreeNode
    {
        ITreeNode ParentNode { get; }

        string Name { get; }
    }
}
