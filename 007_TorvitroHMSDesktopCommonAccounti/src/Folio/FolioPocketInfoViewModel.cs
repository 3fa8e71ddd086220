/*
 * Wraps a folio pocket summary so its id and name can be bound and edited, with setters that
 * notify only when the value actually changes.
 */
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class FolioPocketInfoViewModel : DictionariesAwareViewModel<FolioPocketInfo>
    {
        public long FolioPocketId
        {
            get { return Model.FolioPocketId; }
            set
            {
                if (Model.FolioPocketId == value) return;
                Model.FolioPocketId = value;
                OnPropertyChanged(nameof(FolioPocketId));
            }
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value) return;
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public FolioPocketInfoViewModel(FolioPocketInfo model, Torvitro.HMS.Desktop.Infrastructure.Dictionaries.DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            this.UpdateModel(model);
        }

        /// <summary>
        /// For example, name Deposit with a balance of 200.00 shows as "Deposit [200.00]".
        /// </summary>
        public string DisplayName => $"{Name} [{Model.LocalCurrencyBalance}]";
    }
}
