using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure.Modules
{
    /// <summary>
    /// Общее представление разделов серверных модулей; модель задаёт навигация
    /// </summary>
    public partial class InfrastructureModuleView : CardUserControl
    {
        public InfrastructureModuleView()
        {
            InitializeComponent();
        }
    }
}
