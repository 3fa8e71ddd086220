/*
 * Wraps a link between a transaction code and a group booking status name, using the dictionary
 * registry supplied at construction. The code is resolved from its id through that registry, and
 * the display name comes from parsing the stored status string as a GroupBookingStatus entity
 * enum.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class TransactionCodeGroupBookingStatusViewModel : DictionariesAwareViewModel<TransactionCodeGroupBookingStatus>, IHasDisplayName
    {
        public TransactionCodeGroupBookingStatusViewModel(DictionaryRegistry dictionaryRegistry, TransactionCodeGroupBookingStatus model)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public long TransactionCodeId
        {
            get { return Model.TransactionCodeId; }
            set
            {
                if (Model.TransactionCodeId == value)
                    return;

                Model.TransactionCodeId = value;
                OnPropertyChanged("TransactionCodeId");
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            // The code is looked up on every read, so it follows the current TransactionCodeId.
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                // Null always passes the check; a non-null code only writes when its id differs.
                // Only "TransactionCode" is raised, not "TransactionCodeId".
                if (value == null || Model.TransactionCodeId != value.Id)
                {
                    // Null stores 0; a code whose model Id is 12 stores 12.
                    Model.TransactionCodeId = value == null ? 0 : (value == null ? 0 : value.Model.Id);
                    OnPropertyChanged("TransactionCode");
                }
            }
        }

        public string GroupBookingStatus
        {
            get { return Model.GroupBookingStatus; }
            set
            {
                if (Model.GroupBookingStatus == value)
                    return;

                Model.GroupBookingStatus = value;
                OnPropertyChanged("GroupBookingStatus");
            }
        }

        public string DisplayName
        {
            // The string is parsed on every read, and setting GroupBookingStatus raises no change
            // for DisplayName.
            get { return EntityEnum<GroupBookingStatus>.Parse(GroupBookingStatus).DisplayName; }
        }
    }
}
