/*
 * Edits one seating layout of a room type: its name, guest count, and assembly and disassembly
 * times in minutes. Each value is written straight to the entity with a change notification. It
 * derives from the plain ViewModel and takes no context or dictionaries.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoomTypeSeatingViewModel : ViewModel<RoomTypeSeating>
    {
        #region Constructor

        public RoomTypeSeatingViewModel(RoomTypeSeating model)
        {
            UpdateModel(model);
        }

        #endregion

        /// <summary>
        /// Read-only and taken from the entity, so the identity cannot be changed through this view
        /// model.
        /// </summary>
        public long Id => Model.Id;

        public string Name
        {
            get { return Model.Name; }
            set
            {
                // There is no equality check, so every assignment notifies, even one that repeats
                // the same name.
                Model.Name = value;
                OnPropertyChanged(() => Name);
            }
        }

        public int GuestsCount
        {
            get { return Model.GuestsCount; }
            set
            {
                // Any int is accepted; this setter does not check the range of the guest count.
                Model.GuestsCount = value;
                OnPropertyChanged(() => GuestsCount);
            }
        }

        public int AssemblyTimeMinutes
        {
            get { return Model.AssemblyTimeMinutes; }
            set
            {
                Model.AssemblyTimeMinutes = value;
                OnPropertyChanged(() => AssemblyTimeMinutes);
            }
        }

        public int DisassemblyTimeMinutes
        {
            get { return Model.DisassemblyTimeMinutes; }
            set
            {
                Model.DisassemblyTimeMinutes = value;
                OnPropertyChanged(() => DisassemblyTimeMinutes);
            }
        }
    }
}
