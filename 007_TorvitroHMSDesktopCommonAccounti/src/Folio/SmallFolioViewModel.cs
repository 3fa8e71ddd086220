/*
 * Presents a single Folio through the folio view-model machinery without a real owning entity.
 * SmallFolioOwner holds the folio and its id. SmallFolioOwnerViewModel exposes that owner in the
 * shape the base FolioViewModel expects. SmallFolioViewModel builds both, passes the owner view
 * model to the base with the other constructor arguments null, and then loads the folio. The owner
 * view model's save and reload members have empty bodies, OnError returns false and
 * GetRecipientEmail returns null.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public sealed class SmallFolioViewModel : FolioViewModel<SmallFolioOwnerViewModel, SmallFolioOwner>
    {
        public SmallFolioViewModel(Torvitro.HMS.Entities.Folio folio, ViewModelContext context)
            : base(new SmallFolioOwnerViewModel(new SmallFolioOwner(folio)), null, context, null, null, null)
        {
            // The folio is loaded into the base view model only after the owner chain built around
            // the same folio exists.
            UpdateModel(folio);
        }

    }

    public class SmallFolioOwner : IHasFolio, IEntity
    {
        public long? FolioId { get; }
        public Entities.Folio Folio { get; }

        public SmallFolioOwner(Entities.Folio folio)
        {
            // A null folio gives a null FolioId, and Folio keeps the null.
            FolioId = folio?.Id;
            Folio = folio;
        }

    }
    
    public class SmallFolioOwnerViewModel : ViewModel<SmallFolioOwner>, IFolioOwnerViewModel<FolioViewModel>, IChangesAware

    {

        public SmallFolioOwnerViewModel(SmallFolioOwner folio)
        {
            Model = folio;
            ModelMap = new ModelMap();
        }
        
        public long PropertyId { get; }

        public IHasFolio Model { get; private set; }

        public FolioViewModel Folio { get; }
        /// <summary>
        /// Any IHasFolio can replace Model here, not only a SmallFolioOwner.
        /// </summary>
        public void UpdateModel(IHasFolio model) => Model = model;
        
        public void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        { }
        public event EventHandler Saved;
        public ModelMap ModelMap { get; }
        public bool OnError(Operation operation, Exception ex) => false;

        public void ReloadModel(bool force)
        {
        }

        public string GetRecipientEmail()
        {
            return null;
        }
    }
}
