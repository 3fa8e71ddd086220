/*
 * Code-behind that binds the view to LockViewModel and moves keyboard focus to the password box
 * once the control is loaded.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;

    [ExcludeFromCodeCoverage]
    public partial class LockView : UserControl
    {
        public LockView(LockViewModel viewModel)
        {
            InitializeComponent();
  
            DataContext = viewModel;

            // Focus is set in Loaded because the box cannot take focus before it is in the visual
            // tree.
            Loaded += (sender, args) =>
            {
                TbPassword.Focus();
            };
        }
    }
}
