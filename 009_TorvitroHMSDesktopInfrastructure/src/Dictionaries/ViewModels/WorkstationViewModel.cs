/*
 * Wraps a Workstation entity for editing, adding a comment field, lazily built child collections
 * of fiscal printers and external devices, and a check of whether this record names the machine
 * the program is running on. Each collection wraps the model's own list, creating that list first
 * if it is null, so edits to the collection land in the entity. New child items are prefilled from
 * this workstation's values. OnModelUpdated ensures the credit card terminal and fiscal printer
 * lists exist before the base update logic runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Common.Logging;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class WorkstationViewModel : PropertySpecificDictionaryViewModel<Workstation>
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(WorkstationViewModel));

        private NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel> _fiscalPrinters;
        private NestedObservableCollection<ExternalDevice, ExternalDeviceViewModel> _externalDevices;

        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                if (Model.Comment == value) return;

                Model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        #region Helper methods

        /// <summary>
        /// Returns the first printer whose BusinessUnitId matches, or null when none does; reading
        /// FiscalPrinters builds the collection if needed.
        /// </summary>
        public FiscalPrinterViewModel GetFiscalPrinterForBisunessUnit(long businessUnitId)
        {
            return FiscalPrinters.FirstOrDefault(a => a.BusinessUnitId == businessUnitId);
        }

        #endregion

        #region Child view models

        [ChildViewModel]
        public NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel> FiscalPrinters
        {
            get
            {
                if (_fiscalPrinters == null)
                {
                    if (Model.FiscalPrinters == null)
                    {
                        Model.FiscalPrinters = new List<FiscalPrinter>();
                    }

                    _fiscalPrinters =
                        new NestedObservableCollection<FiscalPrinter, FiscalPrinterViewModel>(Model.FiscalPrinters,
                            model => new FiscalPrinterViewModel(model, Context),
                            () => new FiscalPrinter { BusinessUnitId = Id, PropertyId = PropertyId });
                }

                return _fiscalPrinters;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ExternalDevice, ExternalDeviceViewModel> ExternalDevices
        {
            get
            {
                if (_externalDevices == null)
                {
                    if (Model.ExternalDevices == null)
                    {
                        Model.ExternalDevices = new List<ExternalDevice>();
                    }

                    _externalDevices =
                        new NestedObservableCollection<ExternalDevice, ExternalDeviceViewModel>(Model.ExternalDevices,
                            model => new ExternalDeviceViewModel(model, Context),
                            () => new ExternalDevice { PropertyId = PropertyId });
                }

                return _externalDevices;
            }
        }
        #endregion
        public bool IsCurrentMachine
        {
            get
            {
                // Compares the workstation name to the local machine name ignoring case, so a
                // stored "FRONTDESK-1" matches a machine called "frontdesk-1".
                return
                    System.Environment.MachineName.Equals(Name, StringComparison.InvariantCultureIgnoreCase);
            }
        }
        #region Service methods

        /// <summary>
        /// The ExternalDevices list is not created here; its collection getter creates it on first
        /// access.
        /// </summary>
        protected override void OnModelUpdated()
        {
            if (Model.CreditCardTerminals == null)
            {
                Model.CreditCardTerminals = new List<CreditCardTerminal>();
            }

            if (Model.FiscalPrinters == null)
            {
                Model.FiscalPrinters = new List<FiscalPrinter>();
            }

            base.OnModelUpdated();
        }

        #endregion

        public WorkstationViewModel(Workstation model, ViewModelContext context) 
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
