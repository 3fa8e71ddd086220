using System;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// A view model that holds a folio (a booking, a profile, a group); the folio view model works
    /// on the folio through it.
    /// </summary>
    /// <typeparam name="TFolioViewModel">Type of the folio view model the owner holds.</typeparam>
    public interface IFolioOwnerViewModel<out TFolioViewModel> : IChangesAware where TFolioViewModel : FolioViewModel
    {
        long PropertyId { get; }

        IHasFolio Model { get; }

        TFolioViewModel Folio { get; }

        ModelMap ModelMap { get; }

        void UpdateModel(IHasFolio model);

        void SaveModel(bool keepCardOpen = false, Action successCallback = null);

        /// <summary>
        /// Lets the owner handle an error of a folio operation first; true when it did.
        /// </summary>
        bool OnError(Operation operation, Exception ex);

        string GetRecipientEmail();

        event EventHandler Saved;
    }
}
