/*
 * Binds the pairing of a transaction code with a standard folio pocket. The entity stores only the
 * two ids, and both objects are resolved through the dictionary registry. The constructor takes
 * the registry first and the model second.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class TransactionCodeStandardFolioPocketViewModel :
        DictionariesAwareViewModel<TransactionCodeStandardFolioPocket>, IHasDisplayName
    {
        #region Constructor

        public TransactionCodeStandardFolioPocketViewModel(DictionaryRegistry dictionaryRegistry, TransactionCodeStandardFolioPocket model)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        #endregion Constructor

        public long TransactionCodeId
        {
            get { return Model.TransactionCodeId; }
            set
            {
                // An unchanged id returns early without a notification.
                if (Model.TransactionCodeId == value)
                    return;

                Model.TransactionCodeId = value;
                OnPropertyChanged(() => TransactionCodeId);
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                // Null always resets the id to 0 and notifies, while a non-null code is written
                // only when its Id differs. Only TransactionCode is announced, not
                // TransactionCodeId.
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    Model.TransactionCodeId = value?.Model.Id ?? 0L;
                    OnPropertyChanged(() => TransactionCode);
                }
            }
        }

        public long StandardFolioPocketId
        {
            get { return Model.StandardFolioPocketId; }
            set
            {
                // An unchanged id returns early without a notification.
                if (Model.StandardFolioPocketId == value)
                    return;

                Model.StandardFolioPocketId = value;
                OnPropertyChanged(() => StandardFolioPocketId);
            }
        }

        public StandardFolioPocketViewModel StandardFolioPocket
        {
            get { return Dictionaries.StandardFolioPocket.Get(Model.StandardFolioPocketId); }
            set
            {
                // Follows the same rule as TransactionCode: null maps to id 0, and only
                // StandardFolioPocket is announced.
                if (value == null || Model.StandardFolioPocketId != value.Id)
                {
                    Model.StandardFolioPocketId = value?.Model.Id ?? 0L;
                    OnPropertyChanged(() => StandardFolioPocket);
                }
            }
        }

        /// <summary>
        /// Null when the pocket is not found, because the lookup returns null.
        /// </summary>
        public string DisplayName => StandardFolioPocket?.DisplayName;
    }
}
