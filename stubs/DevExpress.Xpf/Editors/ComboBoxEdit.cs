// Stand-in for the DevExpress WPF ComboBoxEdit (commercial control): an editor that picks its value
// from a list.
namespace DevExpress.Xpf.Editors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
    }
}
