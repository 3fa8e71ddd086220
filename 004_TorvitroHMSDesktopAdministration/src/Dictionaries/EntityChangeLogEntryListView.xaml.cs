/*
 * Code-behind for the entity change history list view; its constructor only loads the layout
 * defined in XAML.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Interaction logic for EntityChangeLogEntryListView.xaml
    /// </summary>
    public partial class EntityChangeLogEntryListView
    {
        public EntityChangeLogEntryListView()
        {
            InitializeComponent();
        }
    }
}
