/*
 * Code-behind for the room type details card. Besides loading the XAML, it keeps a grid ordered by
 * its Day column by sorting again each time that grid receives a new items source.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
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
    /// Interaction logic for RoomTypeDetailsView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class RoomTypeDetailsView : CardUserControl
    {
        public RoomTypeDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles a grid's ItemsSourceChanged event. The cast throws InvalidCastException if the
        /// handler is attached to anything other than a GridControl, and "Day" names the column
        /// field to sort by.
        /// </summary>
        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            ((GridControl) sender).SortBy("Day");
        }
    }
}
