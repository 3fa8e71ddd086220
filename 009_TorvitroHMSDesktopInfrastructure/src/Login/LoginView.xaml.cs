/*
 * Code-behind that binds the view to LoginViewModel and moves keyboard focus to the login box once
 * the control is loaded.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;

    [ExcludeFromCodeCoverage]
    public partial class LoginView : UserControl
    {
        public LoginView(LoginViewModel viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;
            
            Loaded += (sender, args) =>
            {
                TbLogin.Focus();
            };
        }
    }
}
