/*
 * Exposes a credit card terminal dictionary entry with its logical number and two references, a
 * workstation and a business unit. Each reference is available both as a raw id and as a view
 * model resolved from the shared dictionaries. The id and view-model forms share one entity field,
 * and each setter raises only its own change name.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class CreditCardTerminalViewModel : PropertySpecificDictionaryViewModel<CreditCardTerminal>
    {
        public WorkstationViewModel Workstation
        {
            get { return Dictionaries.Workstation.Get(Model.WorkstationId); }
            set
            {
                if (value == null || Model.WorkstationId != value.Id)
                {
                    // The workstation is optional: assigning null stores a null id rather than 0,
                    // and a null assignment always rewrites the field and notifies.
                    Model.WorkstationId = value?.Model.Id;
                    OnPropertyChanged("Workstation");
                }
            }
        }

        public long? WorkstationId
        {
            get { return Model.WorkstationId; }
            set
            {
                if (Model.WorkstationId == value) return;
                Model.WorkstationId = value;
                OnPropertyChanged("WorkstationId");
            }
        }

        public long BusinessUnitId
        {
            get { return Model.BusinessUnitId; }
            set
            {
                if (Model.BusinessUnitId == value) return;
                Model.BusinessUnitId = value;
                OnPropertyChanged("BusinessUnitId");
            }
        }

        public BusinessUnitViewModel BusinessUnit
        {
            get { return Dictionaries.BusinessUnit.Get(Model.BusinessUnitId); }
            set
            {
                if (value == null || Model.BusinessUnitId != value.Id)
                {
                    // The business unit id is not nullable, so null is stored as 0 instead; with
                    // current id 3, a view model whose Id is 3 skips the update.
                    Model.BusinessUnitId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("BusinessUnit");
                }
            }
        }
        public int LogicalNo { get { return Model.LogicalNo; } set { if (Model.LogicalNo == value) return; Model.LogicalNo = value; OnPropertyChanged("LogicalNo"); } }
        
        public CreditCardTerminalViewModel(Torvitro.HMS.Entities.Dictionaries.CreditCardTerminal model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
