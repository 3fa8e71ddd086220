using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Filtering.Native;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.AdministrationModule.Properties;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Microsoft.Practices.Unity;
using Jalbebex.Common.Events;
using Jalbebex.Common.Infrastructure.Exceptions;
using Jalbebex.Common.Infrastructure.Operations;
using Jalbebex.Common.Mvvm.Dialogs;
using Jalbebex.Common.Prism.Navigation;
using Jalbebex.Common.Prism.Navigation.Base;
using Jalbebex.Common.Prism.Navigation.Controls;
using Jalbebex.Common.Prism.Navigation.Dialogs;
using Jalbebex.Common.Prism.Navigation.Manager;
using Jalbebex.SimpleLocalizer;
using Telerik.Windows.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    ///     Interaction logic for RatesDetailsView.xaml
    /// </summary>
    public partial class RatesDetailsView : CardUserControl
    {
        /// <summary>
        /// Code-behind for the rates card; it only loads its XAML, and the card has no content of
        /// its own beyond the shared card control.
        /// </summary>
        public RatesDetailsView()
        {
            InitializeComponent();
        }
    }
}
