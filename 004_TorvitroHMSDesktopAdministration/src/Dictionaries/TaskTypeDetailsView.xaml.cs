/*
 * Code-behind for the task type card. When the grid opens a cell editor that is a lookup editor,
 * its drop-down opens at once.
 */
using DevExpress.Xpf.Grid;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// TaskTypeDetailsView.xaml etkileşim mantığı
    /// </summary>
    public partial class TaskTypeDetailsView : CardUserControl
    {
        public TaskTypeDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The null-conditional casts turn any other sender or editor type into a no-op.
        /// </summary>
        private void GridViewBase_OnShownEditor(object sender, EditorEventArgs e)
        {
            ((sender as TableView)?.ActiveEditor as DevExpress.Xpf.Grid.LookUp.LookUpEdit)?.ShowPopup();
        }
    }
}
