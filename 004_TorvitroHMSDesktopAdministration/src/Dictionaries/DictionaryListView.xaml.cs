using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// List of a dictionary's entries, shown in the dictionary host's list region; its data
    /// context is the host's presentation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DictionaryListView : ActivatableUserControl
    {
        public DictionaryListView()
        {
            InitializeComponent();
        }
    }
}
