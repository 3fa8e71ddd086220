/*
 * Binds a fiscal printer entry: the workstation it belongs to, its business unit, the device
 * interface it uses, its logical number and whether it prints by default. Each related entry is
 * offered both as a raw id and as a view model looked up from the dictionaries. Both forms write
 * the same model field.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

using Quirco.Common.DeviceIntergration;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Mvvm.Notifications;
using CommonServiceLocator;

using ViewModelContext = Torvitro.HMS.Desktop.Infrastructure.ViewModels.ViewModelContext;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника FiscalPrinter
    /// </summary>
    public class FiscalPrinterViewModel : PropertySpecificDictionaryViewModel<FiscalPrinter>
    {
        #region Public Properties

        public WorkstationViewModel Workstation
        {
            // Looked up on every read, so setting WorkstationId changes this result, yet that
            // setter raises only "WorkstationId".
            get { return Dictionaries.Workstation.Get(Model.WorkstationId); }
            set
            {
                // Null always counts as a change and clears the nullable id.
                if ((value == null || Model.WorkstationId != value.Id))
                {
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
            get{ return Model.BusinessUnitId; }
            set
            {
                if (Model.BusinessUnitId == value) return;
                Model.BusinessUnitId = value;
                OnPropertyChanged("BusinessUnitId");
            }
        }

        public BusinessUnitViewModel BusinessUnit
        {
            // Resolved from the BusinessUnit dictionary each time it is read, using the id kept in
            // the model.
            get { return Dictionaries.BusinessUnit.Get(Model.BusinessUnitId); }
            set
            {
                if ((value == null || Model.BusinessUnitId != value.Id))
                {
                    // The business unit id is not nullable, so a null selection stores 0 and
                    // raises "BusinessUnit"; the raw BusinessUnitId setter skips equal values
                    // instead.
                    Model.BusinessUnitId = value?.Model.Id ?? 0;
                    OnPropertyChanged("BusinessUnit"); 
                }
            }
        }

        public ExternalDeviceInterfaceViewModel ExternalDeviceInterface
        {
            // Read through the ExternalDeviceInterface dictionary by the model's non-nullable id
            // on every access.
            get { return Dictionaries.ExternalDeviceInterface.Get(Model.ExternalDeviceInterfaceId); }
            set
            {
                if ((value == null || Model.ExternalDeviceInterfaceId != value.Id))
                {
                    // The same rule applies as for the business unit: null becomes 0.
                    Model.ExternalDeviceInterfaceId = value?.Model.Id ?? 0;
                    OnPropertyChanged("ExternalDeviceInterface"); 
                }
            }
        }

        /// <summary>
        /// Номер в списке фискальных регистраторов
        /// </summary>
        public int LogicalNo
        {
            get { return Model.LogicalNo; }
            set
            {
                if (Model.LogicalNo == value) return;
                Model.LogicalNo = value;
                OnPropertyChanged("LogicalNo");
            }
        }

        /// <summary>
        /// This is a plain flag forwarded to the model; assigning the value it already holds raises
        /// nothing.
        /// </summary>
        public bool PrintByDefault
        {
            get { return Model.PrintByDefault; }
            set
            {
                if (Model.PrintByDefault == value)
                    return;
                Model.PrintByDefault = value;
                OnPropertyChanged("PrintByDefault");
            }
        }
        #endregion

        #region Constructors

        public FiscalPrinterViewModel(FiscalPrinter model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion
    }

}
