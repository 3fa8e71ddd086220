/*
 * Wraps one tax transaction definition as a child of a TaxDefinitionViewModel, which is its only
 * route to the dictionary registry. When a model is loaded, a new entity is linked to that parent
 * definition. The transaction code view model is cached until TransactionCodeId is set again.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class TaxTransactionDefinitionViewModel : ViewModel<TaxTransactionDefinition>
    {
        private TransactionCodeViewModel _transactionCode;

        public TaxTransactionDefinitionViewModel(TaxDefinitionViewModel taxDefinition, TaxTransactionDefinition model)
        {
            // The parent must be assigned before UpdateModel, because OnModelUpdated reads it when
            // the model is new.
            TaxDefinition = taxDefinition;
            UpdateModel(model);            
        }

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();

            // Only new entities receive the parent reference and id; existing ones keep their
            // stored link.
            if (Model.IsNew)
            {
                Model.TaxDefinition = TaxDefinition.Model;
                Model.TaxDefinitionId = TaxDefinition.Id;
            }
        }

        public long Id { get { return Model.Id; } }

        public TaxPostingType PostingType
        {
            get { return Model.PostingType; }
            set
            {
                if (Model.PostingType == value)
                    return;

                Model.PostingType = value;
                OnPropertyChanged("PostingType");
            }
        }

        private TaxDefinitionViewModel TaxDefinition { get; set; }

        public int CalculationOrder
        {
            get { return Model.CalculationOrder; }
            set
            {
                if (Model.CalculationOrder == value)
                    return;

                Model.CalculationOrder = value;
                OnPropertyChanged("CalculationOrder");
            }
        }

        public long TransactionCodeId
        {
            get { return Model.TransactionCodeId; }
            set
            {
                // This setter has no equality check: assigning the same id still raises a change
                // and clears the cached code.
                Model.TransactionCodeId = value;
                OnPropertyChanged("TransactionCodeId");
                // Clearing the cache raises "TransactionCode", and the next read looks up the new
                // id.
                TransactionCode = null;
            }
        }

        public string Formula
        {
            get { return Model.Formula; }
            set
            {
                if (Model.Formula == value)
                    return;

                Model.Formula = value;
                OnPropertyChanged("Formula");
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            // The lookup runs on first read and again only after the cache is cleared.
            get { return _transactionCode ?? (_transactionCode = Dictionaries.TransactionCode.Get(TransactionCodeId)); }
            private set { _transactionCode = value; OnPropertyChanged("TransactionCode"); }
        }

        /// <summary>
        /// The registry comes from the parent, so this fails if TaxDefinition has not been set.
        /// </summary>
        public DictionaryRegistry Dictionaries { get {return TaxDefinition.Dictionaries;} }
    }
}
