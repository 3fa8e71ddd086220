/*
 * Code-behind of a logo control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    public partial class TorvitroLogo : UserControl
    {
        public TorvitroLogo()
        {
            InitializeComponent();
        }
    }
}
