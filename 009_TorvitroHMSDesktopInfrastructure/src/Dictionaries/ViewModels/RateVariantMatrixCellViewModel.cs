/*
 * Represents one cell of a rate variant price matrix, placed by a row and a column view model.
 * Setting CellValue publishes MatrixCellChangedEvent through the Prism event aggregator, so
 * subscribers can react to each cell edit. FormulaText reads a discount amount and unit from the
 * model and parses them back from text. The cell's model is fixed once the constructor finishes:
 * the _isCtor flag lets UpdateModel run only during construction.
 */
using System;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class MatrixCellChangedEvent : PubSubEvent<RateVariantMatrixCellViewModel>
    {
    }
    public class RateVariantMatrixCellViewModel : DictionariesAwareViewModel<RateVariantMatrixCell>
    {
        private readonly IEventAggregator _eventAggregator;
        private RateVariantMatrixRowViewModel _row;
        private RateVariantMatrixColumnViewModel _column;
        /// <summary>
        /// True only while the constructor runs; OnModelUpdated checks it to reject any later model
        /// replacement.
        /// </summary>
        private readonly bool _isCtor;

        public CurrencyViewModel Currency
        {
            // The currency comes from the row, so cells in one row share the row's currency.
            get { return _row.Currency; }
        }
        
        public RateVariantMatrixColumnViewModel Column
        {
            get { return _column;}
            set
            {
                // Compares entity references; null always passes and detaches the model from its
                // column.
                if (value == null || Model.RateVariantMatrixColumn != value.Model)
                {
                    _column = value;
                    Model.RateVariantMatrixColumn = value?.Model;
                    OnPropertyChanged(()=>Column);
                }
            }
        }

        public RateVariantMatrixRowViewModel Row
        {
            get { return _row; }
            set
            {
                if (value == null || Model.RateVariantMatrixRow != value.Model)
                {
                    _row = value;
                    Model.RateVariantMatrixRow = value?.Model;
                    OnPropertyChanged(()=>Row);
                }
            }
        }

        public bool IsComputed
        {
            get { return Model.IsComputed; }
            set
            {
                Model.IsComputed = value;
                OnPropertyChanged(()=>IsComputed);
            }
        }

        public decimal? CellValue
        {
            get { return Model.CellValue; }
            set
            {
                Model.CellValue = value;
                // Publishes before the property notifications, so subscribers already see the new
                // value in the model.
                _eventAggregator.GetEvent<MatrixCellChangedEvent>().Publish(this);
                OnPropertyChanged(()=>CellValue);
                OnPropertyChanged(()=>CellValueText);
            }
        }

        public string FormulaText
        {
            get
            {
                // A cell without a value shows "n/a" whatever discount is stored.
                if (!CellValue.HasValue) return "n/a";
                switch (Model.BaseDiscountUnits)
                {
                    case DiscountUnit.Percent:
                        // 12.5 shows as "12.5%" and 10 as "10%", because the format keeps at most
                        // two decimals and drops trailing zeros.
                        return string.Format("{0:0.##}%", Model.BaseDiscountAmount);
                    case DiscountUnit.BhtUsd:
                        // The sign is written explicitly: 5 shows "+5" and -5 shows "-5".
                        return string.Format("{0}{1:0.##}",
                            Model.BaseDiscountAmount >= 0 ? "+" : "-",
                            Math.Abs(Model.BaseDiscountAmount));
                }
                // Any other unit shows an empty string.
                return "";
            }
            set
            {
                var text = value;
                // A trailing % selects Percent and every % in the text is removed; any other text
                // selects BhtUsd.
                if (value.EndsWith("%"))
                {
                    Model.BaseDiscountUnits = DiscountUnit.Percent;
                    text = text.Replace("%", "");
                }
                else
                {
                    Model.BaseDiscountUnits = DiscountUnit.BhtUsd;
                }

                try
                {
                    // decimal.Parse uses the current culture and accepts a leading sign. So "10%"
                    // gives Percent 10, "+5" gives BhtUsd 5, and text that does not parse gives
                    // amount 0 with the unit already chosen.
                    var newValue = decimal.Parse(text);
                    Model.BaseDiscountAmount = newValue;
                }
                catch (Exception)
                {
                    Model.BaseDiscountAmount = 0;
                }
            }
        }

        public string CellValueText
        {
            get
            {
                if (!CellValue.HasValue) return "-";
                // Uses the row currency's formatting when there is one, and the plain decimal text
                // otherwise.
                var text = Currency == null ? CellValue.ToString() : Currency.Format(CellValue.Value);
                // When the column's ApplicableGuestCountFrom is 0, the text gets an "N×" prefix,
                // so 100 shows as "N×100".
                if (Column.ApplicableGuestCountFrom != 0) return text;
                return "N×" + text;
            }
        }

        public RateVariantMatrixCellViewModel(RateVariantMatrixRowViewModel row, RateVariantMatrixColumnViewModel column, 
            RateVariantMatrixCell model, DictionaryRegistry dictionaryRegistry, IEventAggregator eventAggregator) : base(dictionaryRegistry)
        {
            // Both checks run before any state is set, because Currency and CellValueText read
            // _row and _column without null checks.
            if (row == null) throw new ArgumentNullException("row");
            if (column == null) throw new ArgumentNullException("column");
            _eventAggregator = eventAggregator;
            try
            {
                // The flag is set before UpdateModel so the OnModelUpdated override accepts the
                // call. The finally block clears it even if UpdateModel throws.
                _isCtor = true;
                UpdateModel(model);
                // Assigned to the fields directly, bypassing the Row and Column setters, so the
                // model's own row and column references are left as they are.
                _row = row;
                _column = column;
            }
            finally
            {
                _isCtor = false;
            }
        }

        protected override void OnModelUpdated()
        {
            // Throws if the model is replaced at any time after construction.
            if (!_isCtor)
                throw new NotSupportedException("Changing model for this class is not allowed anywhere outside consructor");
            base.OnModelUpdated();
        }
    }
}
