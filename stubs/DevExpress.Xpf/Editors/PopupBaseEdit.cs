// Stand-in for the DevExpress WPF PopupBaseEdit (commercial control): an editor with a drop-down.
namespace DevExpress.Xpf.Editors
{
    public class PopupBaseEdit : ButtonEdit
    {
        public bool IsPopupOpen { get; set; }

        public void ShowPopup()
        {
            IsPopupOpen = true;
        }
    }
}
