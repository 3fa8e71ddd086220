/*
 * Dictionary view model for a WaitList that exposes its integer Value for editing.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class WaitListViewModel : PropertySpecificDictionaryViewModel<WaitList>
    {
        public int Value
        {
            get { return Model.Value; }
            set
            {
                // There is no equality check, so every assignment raises a change notice even when
                // the number is unchanged.
                Model.Value = value;
                OnPropertyChanged(() => Value);
            }
        }

        public WaitListViewModel(WaitList model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
