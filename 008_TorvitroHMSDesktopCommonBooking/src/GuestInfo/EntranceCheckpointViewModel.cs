/*
 * Wraps an EntranceCheckpoint dictionary entity so its four fields can be bound. Each setter skips
 * unchanged values, writes through to the model and raises a change notification for that property
 * only. It holds no context or parent reference, so edits here trigger no command re-evaluation
 * elsewhere.
 */
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    public class EntranceCheckpointViewModel : ViewModel<EntranceCheckpoint>
    {
        public EntranceCheckpointViewModel(EntranceCheckpoint model)
        {
            UpdateModel(model);
        }

        public long Id
        {
            get { return Model.Id; }
            set
            {
                if (Model.Id == value) return;

                Model.Id = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value) return;

                Model.Name = value;
                OnPropertyChanged();
            }
        }

        public string EntranceCheckpointCode
        {
            get { return Model.EntranceCheckpointCode; }
            set
            {
                if (Model.EntranceCheckpointCode == value) return;

                Model.EntranceCheckpointCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Id and EntranceCheckpointId are distinct model fields; setting one leaves the other
        /// untouched.
        /// </summary>
        public long EntranceCheckpointId
        {
            get { return Model.EntranceCheckpointId; }
            set
            {
                if (Model.EntranceCheckpointId == value) return;

                Model.EntranceCheckpointId = value;
                OnPropertyChanged();
            }
        }

    }
}
