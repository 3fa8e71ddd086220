/*
 * Dictionary view model for a TransactionType that exposes its optional group link both as a
 * nullable id and as a group view model resolved from the context's dictionaries. Both properties
 * read and write the same model field, and each setter raises a change notice only for its own
 * property.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TransactionTypeViewModel : PropertySpecificDictionaryViewModel<TransactionType>
    {
        public long? TransactionTypeGroupId
        {
            get { return Model.TransactionTypeGroupId; }

            set
            {
                var oldValue = Model.TransactionTypeGroupId;

                if (oldValue == value)
                    return;

                Model.TransactionTypeGroupId = value;
                OnPropertyChanged(() => TransactionTypeGroupId);
            }
        }
        public TransactionTypeGroupViewModel TransactionTypeGroup
        {
            get { return Dictionaries.TransactionTypeGroup.Get(Model.TransactionTypeGroupId); }
            set
            {
                // Skips only when both sides are non-null and equal; a null value always writes
                // null and notifies.
                if (value != null && Model.TransactionTypeGroupId != null && Equals(Model.TransactionTypeGroupId, value.Id))
                    return;

                Model.TransactionTypeGroupId = value == null ? default(long?) : value.Model.Id;

                OnPropertyChanged(() => TransactionTypeGroup);
            }
        }

        public TransactionTypeViewModel(TransactionType model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
