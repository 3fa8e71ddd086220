/*
 * Shows a CreditLimit entry as a list of labelled money amounts: the overall folio limit first,
 * then one row per pocket limit, named after its standard folio pocket.
 */
using System.Collections.ObjectModel;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.KeyValue;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CreditLimitViewModel : PropertySpecificDictionaryViewModel<CreditLimit>
    {
        ObservableCollection<KeyValueViewModel> _limits;
        public ObservableCollection<KeyValueViewModel> Limits
        {
            get
            {
                // Built once on first read and reused afterwards; an overall limit plus two pocket
                // limits yields three rows.
                if (_limits == null)
                {
                    _limits = new ObservableCollection<KeyValueViewModel>
                    {
                        new KeyValueViewModel("Общий лимит по счёту" , GetMoney(Model.FolioCreditLimitAmount))
                    };
                    foreach (var limit in Model.PocketLimits)
                    {
                        _limits.Add(new KeyValueViewModel(Dictionaries.StandardFolioPocket.Get(limit.StandardFolioPocketId).Name, GetMoney(limit.CreditLimitAmount)));
                        
                    }
                }
                return _limits;
            }
        }

        private MoneyViewModel GetMoney(decimal? folioCreditLimitAmount)
        {
            // An absent amount becomes a null money value, so a row can carry a label with no sum.
            if (folioCreditLimitAmount == null)
                return null;
            // Amounts are tied to the id of the context's current property.
            return new MoneyViewModel(Dictionaries, (decimal) folioCreditLimitAmount, Context.CurrentProperty.Id);
        }

        public CreditLimitViewModel(CreditLimit model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
        
    }
}
