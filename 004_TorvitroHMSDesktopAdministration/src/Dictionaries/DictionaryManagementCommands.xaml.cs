using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Command bar of a dictionary: shows the commands of the dictionary it is given as data
    /// context.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DictionaryManagementCommands : UserControl
    {
        public DictionaryManagementCommands()
        {
            InitializeComponent();
        }
    }
}
