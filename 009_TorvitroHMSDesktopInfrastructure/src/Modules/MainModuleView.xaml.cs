using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure.Modules
{
    /// <summary>
    /// Рабочая область после входа: навигация модулей слева, разделы справа
    /// </summary>
    public partial class MainModuleView : UserControl
    {
        public MainModuleView()
        {
            InitializeComponent();
        }
    }
}
