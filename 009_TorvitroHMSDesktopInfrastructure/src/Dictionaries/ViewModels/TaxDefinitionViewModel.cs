/*
 * Wraps a tax definition together with its ordered tax transaction definitions. OnModelUpdated
 * guarantees the list exists before the base class processes the model, so the lazily built
 * Transactions collection always wraps a real list. New entries come from OnNewTaxTransaction,
 * which gives each one the next calculation order and a default formula. Every change to the
 * collection re-raises CanExecuteChanged on the add command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TaxDefinitionViewModel : PropertySpecificDictionaryViewModel<TaxDefinition>
    {
	    private NestedObservableCollection<TaxTransactionDefinition, TaxTransactionDefinitionViewModel> _transactions;

	    [ChildViewModel]
	    public NestedObservableCollection<TaxTransactionDefinition, TaxTransactionDefinitionViewModel> Transactions
	    {
		    get
		    {
			    if (_transactions == null)
			    {
				    // The view model passes itself to each child, which is how children reach the
				    // dictionaries and link new entities back to this definition.
				    _transactions = new NestedObservableCollection<TaxTransactionDefinition, TaxTransactionDefinitionViewModel>(
					    Model.TaxTransactionDefinitions,model => new TaxTransactionDefinitionViewModel(this, model), OnNewTaxTransaction
					    );
				    _transactions.CollectionChanged += _transactions_CollectionChanged;
			    }
			    return _transactions;
		    }
	    }

	    void _transactions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
	    {
			(CmdAddTaxTransaction as DelegateCommandBase).RaiseCanExecuteChanged();
	    }
	    private ICommand _cmdAddTaxTransaction;
	    public ICommand CmdAddTaxTransaction
	    {
		    get { return _cmdAddTaxTransaction ?? (_cmdAddTaxTransaction = new DelegateCommand(CmdAddTaxTransactionExecute)); }
	    }

	    private void CmdAddTaxTransactionExecute()
	    {
		    // Adding goes through the collection's own add command rather than inserting directly,
		    // so items are created through the factory passed when the collection was built.
		    Transactions.CmdAddItem.Execute(null);
	    }

	    private TaxTransactionDefinition OnNewTaxTransaction()
	    {
		    // The calculation order is one past the highest existing order: orders 1, 2 and 5 give
		    // 6, and an empty collection gives 1.
		    var tax = new TaxTransactionDefinition()
		    {
			    CalculationOrder = _transactions.Any() ? _transactions.Max(a => a.CalculationOrder) + 1 : 1,
			    Formula = "Amount-IncludedTaxAmount"
		    };
		    return tax;
	    }

	    protected override void OnModelUpdated()
	    {
		    // The null list must be replaced before the base update runs, so anything it triggers
		    // sees a list rather than null.
		    if (Model.TaxTransactionDefinitions == null)
			    Model.TaxTransactionDefinitions = new List<TaxTransactionDefinition>();
		    base.OnModelUpdated();
	    }

        public TaxDefinitionViewModel(TaxDefinition model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
