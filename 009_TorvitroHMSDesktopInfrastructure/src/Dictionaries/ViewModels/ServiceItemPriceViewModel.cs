/*
 * Edits a dated price list. DateFrom and DateTo are kept to whole days, and a new price list takes
 * its start date from the current property's CurrentDate when its model is set. DisplayName joins
 * a localized label, the range of two-digit months and years, and the name.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ServiceItemPriceViewModel : DictionarySimpleEntityViewModel<ServiceItemPrice>
    {
        #region Overrides of DictionarySimpleEntityViewModel<ServiceItemPrice>

        /// <summary>Название</summary>
        public override string DisplayName => $"{"Price list".Loc()} {DateFrom:MM.yy}-{DateTo?.ToString("MM.yy")} {Name}";

        #endregion

        /// <summary>
        /// Resolves the property whose id the security context holds as current and reads its
        /// CurrentDate on each access.
        /// </summary>
        public DateTime PropertyCurrentDate => Context.Dictionaries.Property.Get(Context.SecurityContext.CurrentPropertyId).CurrentDate;
        
        /// <summary>
        /// Дата и время начала прайс-листа</summary>
        public DateTime DateFrom
        {
            get { return Model.DateFrom; }
            set
            {
                // The time part is dropped before comparing and storing, so two values on the same
                // day count as equal and no notification fires.
                if (Model.DateFrom == value.Date)                
                    return;
                
                Model.DateFrom = value.Date;
                OnPropertyChanged(() => DateFrom);
            }
        }

        /// <summary>
        /// Дата и время окончания действия прайс-листа</summary>
        public DateTime? DateTo
        {
            get { return Model.DateTo; }
            set
            {
                // value?.Date keeps null as null, so clearing a DateTo that is already empty
                // returns here.
                if (Model.DateTo == value?.Date)                
                    return;

                Model.DateTo = value?.Date;
                OnPropertyChanged(() => DateTo);
            }
        }


        /// <summary>Удалено</summary>
        public bool IsDeleted => Model.IsDeleted;

        /// <summary>Дата создания</summary>
        public DateTime CreatedDate => Model.CreatedDate;

        public override void UpdateModel(ServiceItemPrice newModel)
        {
            // A null model is ignored and the base is not called, so the previous model stays in
            // place.
            if (newModel == null)
                return;
            
            // Overwrites DateFrom on the passed entity itself, before the base receives it.
            if (newModel.IsNew)            
                newModel.DateFrom = Context.Dictionaries.Property.Get(Context.SecurityContext.CurrentPropertyId).CurrentDate;

            base.UpdateModel(newModel);
        }

        public ServiceItemPriceViewModel(ServiceItemPrice model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
