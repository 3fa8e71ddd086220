/*
 * Code-behind for the cleaning type details card. Besides loading the XAML, it opens a lookup
 * editor's dropdown as soon as a grid cell enters edit mode.
 */
using DevExpress.Xpf.Grid;
using Quirco.Common.Prism.Navigation.Controls;
using System.Windows;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Interaction logic for CleaningTypeDetailsView.xaml
    /// </summary>
    public partial class CleaningTypeDetailsView : CardUserControl
    {

        public CleaningTypeDetailsView()
        {
            InitializeComponent();
        }

        private void GridViewBase_OnShownEditor(object sender, EditorEventArgs e)
        {
            // Any sender that is not a TableView, or an editor that is not a LookUpEdit, gives
            // null, and the next line then does nothing.
            var editor = (sender as TableView)?.ActiveEditor as DevExpress.Xpf.Grid.LookUp.LookUpEdit;
            editor?.ShowPopup();
        }
    }
}
