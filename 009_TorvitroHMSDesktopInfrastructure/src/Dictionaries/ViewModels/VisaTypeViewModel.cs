/*
 * Dictionary view model for a VisaType that adds its VisaKind as an editable property; the setter
 * writes the model and raises a change notice only when the kind actually differs.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class VisaTypeViewModel : PropertySpecificDictionaryViewModel<VisaType>
    {
        public VisaKind VisaKind
        {
            get { return Model.VisaKind; }

            set
            {
                if (Model.VisaKind == value) return;
                Model.VisaKind = value;
                OnPropertyChanged(() => VisaKind);
            }
        }

        public VisaTypeViewModel(VisaType model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
