/*
 * Code-behind for a card-style details view; the constructor only loads the XAML markup, so the
 * card's layout, bindings and behaviour all come from that markup and the CardUserControl base.
 */
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Unity;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Prism.Navigation.Controls;
using Quirco.SimpleLocalizer;
using Telerik.Windows.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    ///     Interaction logic for RatesDetailsView.xaml
    /// </summary>
    public partial class RatesDetailsView : CardUserControl
    {
        public RatesDetailsView()
        {
            // Builds the element tree from the XAML; without this call the card would render
            // empty.
            InitializeComponent();
        }
    }
}
